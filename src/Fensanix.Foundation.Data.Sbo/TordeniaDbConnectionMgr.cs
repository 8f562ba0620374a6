/*
 * Hands out open database connections of two kinds: a direct connection to the underlying SQL
 * Server-family or HANA database, or an SBO connection built on a company object.
 * GetOpenDbConnection is the central path. It first reuses a connection already recorded for the
 * ambient transaction. Failing that, it opens a direct connection when a connection string for one
 * can be resolved, and otherwise falls back to an SBO connection. Connections opened inside a
 * transaction are recorded in a dictionary keyed by the transaction's local identifier and dropped
 * when it completes. A connection source must be set through SetConnectionSource before any
 * connection is requested. The direct connection string is resolved lazily and then cached.
 */
using System;
using System.Collections.Generic;
using Fensanix.Foundation.Data.Sbo.Utilities;
using System.Data.Common;
using Fensanix.Foundation.Data.Common.Connections;
using Fensanix.Foundation.Data.Sbo.Providers;
using Fensanix.Foundation.Diagnostics;
using SAPbobsCOM;
using System.Transactions;
using Fensanix.Foundation.Core;
using System.Reflection;
using Fensanix.Foundation.Collections;


namespace Fensanix.Foundation.Data.Sbo
{
    /// <summary>
    /// Sbo database connection manager.
    /// </summary>
    /// <remarks>
    /// Static manager handling open and closing of database connections.
    /// </remarks>
    public class TordeniaDbConnectionMgr : ITordeniaDbConnectionProvider
    {
        private static readonly ILog s_log = LogProvider.GetLogger(MethodInfo.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Maps a transaction's local identifier to the SBO and direct connections handed out
        /// within it. GetOpenDbConnection serialises its access by locking this dictionary.
        /// </summary>
        private readonly TordeniaDictionary<string, TransactionConnections> m_openDbConnections = new TordeniaDictionary<string, TransactionConnections>();

        /// <summary>
        /// Set only from a Company object. When present, it is reused for every SBO request instead
        /// of opening a new connection.
        /// </summary>
        private SboConnection m_sboConnection;
        private SboConnectionString m_sboConnectionString;
        /// <summary>
        /// Null until resolved. Once non-null it stays cached, and SetConnectionSource overwrites
        /// it only if it had already been resolved.
        /// </summary>
        private SboConnectionString m_sboConnectionStringForDirectConnection;

        /// <summary>
        /// When true, a failed Direct request falls back to an SBO connection instead of throwing.
        /// </summary>
        public bool IsAddOnStartingMode { get; set; }

        public TordeniaDbConnectionMgr()
        {
        }

        /// <summary>
        /// General Instance.
        /// </summary>
        public static readonly TordeniaDbConnectionMgr GI = new TordeniaDbConnectionMgr();

        /// <summary>
        /// The handler receives an SBO connection and may assign the direct connection string
        /// through the ref argument. It is only invoked while the cached string is still null, so
        /// the value passed in is null.
        /// </summary>
        public delegate void GetSboConnectionStringForDirectConnectionDelegate(SboConnection sboConn, ref SboConnectionString connStr);

        public event GetSboConnectionStringForDirectConnectionDelegate OnGetSboConnectionStringForDirectConnection;

        /// <summary>
        /// Gets the direct connection.
        /// </summary>
        /// <param name="sboConnStr">The SBO connection STR.</param>
        /// <returns>TordeniaDbConnectionDirect.</returns>
        /// <exception cref="System.NotSupportedException"></exception>
        public static TordeniaDbConnectionDirect GetDirectConnection(SboConnectionString sboConnStr)
        {
            // Picks the implementation from the server type. DST_INGRES and every listed SQL
            // Server version map to the SQL implementation, and DST_HANADB maps to the HANA one.
            // Any other type throws NotSupportedException naming that type.
            switch (sboConnStr.ServerType)
            {
                case SboServerType.DST_INGRES:
                case SboServerType.DST_MSSQL:
                case SboServerType.DST_MSSQL2005:
                case SboServerType.DST_MSSQL2008:
                case SboServerType.DST_MSSQL2012:
                case SboServerType.DST_MSSQL2014:
                case SboServerType.DST_MSSQL2016:
                case SboServerType.DST_MSSQL2017:
                case SboServerType.DST_MSSQL2019:
                    return new TordeniaDbConnectionSql(sboConnStr, true);
                case SboServerType.DST_HANADB:
                    return new TordeniaDbConnectionHana(sboConnStr);
                default:
                    throw new NotSupportedException(string.Format("SboServerType {0}", sboConnStr.ServerType));
            }
        }

        /// <summary>
        /// Returns correct connection (SBO or direct) depending on transaction and prefferedType parameters.
        /// </summary>
        /// <param name="preferredType">Type of the preferred.</param>
        /// <param name="sboUsername">The SBO username.</param>
        /// <param name="sboPassword">The SBO password.</param>
        /// <returns>TordeniaDbConnection.</returns>
        /// <exception cref="FensanixException">public</exception>
        public TordeniaDbConnection GetOpenDbConnection(TordeniaDbConnectionType preferredType, string sboUsername = null,
                                                   string sboPassword = null)
        {
            // The lock is reentrant for the same thread, so the recursive Sbo fallback below can
            // run while it is held.
            lock (m_openDbConnections)
            {
                // Stays the empty default when there is no ambient transaction or no entry for it.
                // TryGetValue also resets it to the default when the key is missing.
                TransactionConnections currTransConn = new TransactionConnections();

                if (Transaction.Current != null && m_openDbConnections.TryGetValue(Transaction.Current.TransactionInformation.LocalIdentifier, out currTransConn))
                {
                    // For Any, a cached direct connection wins over a cached SBO one. The returned
                    // connection is AddRef'd so the caller holds its own reference.
                    if ((preferredType == TordeniaDbConnectionType.Any || preferredType == TordeniaDbConnectionType.Direct) && currTransConn.Direct != null)
                    {
                        s_log.DebugFormat("GetOpenDbConnection(prefType {0}) for {1} -> {2}",
                            preferredType,
                            Transaction.Current != null ? Transaction.Current.TransactionInformation.LocalIdentifier : "<no transaction>",
                            currTransConn.Direct.GetType().Name);
                        currTransConn.Direct.AddRef();
                        return currTransConn.Direct;
                    }
                    else if ((preferredType == TordeniaDbConnectionType.Any || preferredType == TordeniaDbConnectionType.Sbo) && currTransConn.Sbo != null)
                    {
                        s_log.DebugFormat("GetOpenDbConnection(prefType {0}) for {1} -> {2}",
                            preferredType,
                            Transaction.Current != null ? Transaction.Current.TransactionInformation.LocalIdentifier : "<no transaction>",
                            currTransConn.Sbo.GetType().Name);
                        currTransConn.Sbo.AddRef();
                        return currTransConn.Sbo;
                    }
                    else
                    {
                        // Reached when the cached connection is of the other kind, for example a
                        // Direct request in a transaction that has only used SBO so far. A new
                        // connection of the requested kind is then opened below and recorded
                        // beside the existing one.
                        s_log.WarnFormat("The prefType {0} does not match the type {1} for the current transaction.",
                            preferredType, currTransConn.Direct?.ConnectionType ?? currTransConn.Sbo.ConnectionType);
                    }
                }

                if (preferredType == TordeniaDbConnectionType.Any || preferredType == TordeniaDbConnectionType.Direct)
                {
                    try
                    {
                        // Resolves and caches the direct connection string. The result is read
                        // back from the field rather than from the return value.
                        GetSboConnectionStringForDirectConnection(null);

                        // Any uses a direct connection only if a string was resolved, whereas
                        // Direct always attempts one. With no resolved string, that attempt fails
                        // and is handled by the catch below.
                        if (preferredType == TordeniaDbConnectionType.Direct ||
                            m_sboConnectionStringForDirectConnection != null)
                        {
                            TordeniaDbConnectionDirect res = GetDirectConnection(
                                m_sboConnectionStringForDirectConnection);
                            res.Open();

                            if (Transaction.Current != null)
                            {
                                // The completion handler is attached only when the transaction has
                                // no recorded connection yet, so it is subscribed once per
                                // transaction.
                                if (currTransConn.IsEmpty)
                                {
                                    Transaction.Current.TransactionCompleted +=
                                        Current_TransactionCompleted;
                                }

                                // The struct is replaced as a whole, keeping any SBO connection
                                // already recorded for the transaction.
                                m_openDbConnections[Transaction.Current.TransactionInformation.LocalIdentifier] =
                                    new TransactionConnections(currTransConn.Sbo, res);
                            }

                            s_log.DebugFormat("GetOpenDbConnection(prefType {0}) for {1} -> {2}",
                                preferredType,
                                Transaction.Current != null ? Transaction.Current.TransactionInformation.LocalIdentifier : "<no transaction>",
                                res.GetType().Name);

                            return res;
                        }
                    }

                    catch (Exception ex) // If there are no DST configuration, exception is thrown. So we will not use DST if there are no settings
                    {
                        s_log.Warn("Failed to obtain a connection of type Direct", ex); // Let's just warn about it, because for some databases it is expected situation that direct connection cannot be made
                        // Only an explicit Direct request outside add-on start mode is fatal. Any,
                        // or Direct during start mode, continues with an SBO connection.
                        if (preferredType == TordeniaDbConnectionType.Direct && !IsAddOnStartingMode)
                        {
                            throw new FensanixException(FensanixErrors.DirectConnectionDoesnotWork(s_log), ex);
                        }
                    }

                    // Both a failed attempt and an Any request with no resolved direct string end
                    // here, recursing with Sbo and the same credentials.
                    return GetOpenDbConnection(TordeniaDbConnectionType.Sbo, sboUsername, sboPassword);
                }

                if (preferredType == TordeniaDbConnectionType.Any || preferredType == TordeniaDbConnectionType.Sbo)
                {
                    // An SBO connection set from a Company object is shared. On each request it
                    // gets another reference and is enlisted in the ambient transaction.
                    SboConnection res = m_sboConnection;

                    if (res != null)
                    {
                        res.AddRef();
                        if (Transaction.Current != null)
                        {
                            res.EnlistTransaction(Transaction.Current);
                        }
                    }
                    else
                    {
                        // Without a shared connection, a new one is built by rendering the base
                        // connection string and parsing it back. It is opened with the given
                        // credentials when a username is passed, otherwise through the
                        // parameterless Open.
                        res = new SboConnection();
                        res.ConnectionStringObject =
                            SboConnectionString.ParseStringToObject(
                                m_sboConnectionString.ToString(true, false), true);

                        if (sboUsername != null)
                        {
                            res.Open(sboUsername, sboPassword);
                        }
                        else
                        {
                            res.Open();
                        }
                    }

                    if (Transaction.Current != null)
                    {
                        if (currTransConn.IsEmpty)
                        {
                            Transaction.Current.TransactionCompleted += Current_TransactionCompleted;
                        }

                        // Records the SBO connection for the transaction while keeping any direct
                        // one already recorded.
                        m_openDbConnections[Transaction.Current.TransactionInformation.LocalIdentifier] =
                            new TransactionConnections(res, currTransConn.Direct);
                    }

                    s_log.DebugFormat("GetOpenDbConnection(prefType {0}) for {1} -> {2}",
                        preferredType,
                        Transaction.Current != null ? Transaction.Current.TransactionInformation.LocalIdentifier : "<no transaction>",
                        res.GetType().Name);

                    return res;
                }
            }

            // Reached only when preferredType is none of Any, Direct or Sbo.
            s_log.DebugFormat("GetOpenDbConnection(prefType {0}) for {1}",
                preferredType,
                Transaction.Current != null ? Transaction.Current.TransactionInformation.LocalIdentifier : "<no transaction>");

            throw new FensanixException(FensanixErrors.RequestedDbConnectionTypeNotAvailable(s_log, preferredType.ToString()));
        }

        /// <summary>
        /// Reports whether a direct connection can be resolved, opened and closed. Any exception,
        /// including one caused by a missing connection string, yields false.
        /// </summary>
        public bool IsDirectConnectionWorking()
        {
            try
            {
                GetSboConnectionStringForDirectConnection(null);

                DbConnection rdr = GetDirectConnection(m_sboConnectionStringForDirectConnection);
                rdr.Open();
                rdr.Close();
            }
            catch
            {
                return false;
            }
            return true;
        }

        /// <inheritdoc />
        public TordeniaDbConnectionDirect GetOpenDirectConnection(bool useSecondarySboConnection = false)
        {
            TordeniaDbConnectionDirect result = (TordeniaDbConnectionDirect)GetOpenDbConnection(TordeniaDbConnectionType.Direct);
            if (useSecondarySboConnection)
            {
                // The secondary SBO connection comes from GetOpenSboConnection, so it also goes
                // through transaction reuse and may record the user names.
                result.SetSecondaryConnection(GetOpenSboConnection());
            }
            return result;
        }

        public SboConnection GetOpenSboConnection(string sboUsername = null, string sboPassword = null)
        {
            SboConnection sboConnection = (SboConnection)this.GetOpenDbConnection(TordeniaDbConnectionType.Sbo, sboUsername, sboPassword);
            // The user names are stored in SboHelperBase's static properties only while none is
            // set. Later calls with other credentials leave them unchanged, and the second value
            // is the passed username, which may be null.
            if (SboHelperBase.SboUsername == null)
            {
                SboHelperBase.SboUsername = sboConnection.Company.UserName;
                SboHelperBase.SboUsernameWithoutSingleSignOn = sboUsername;
            }

            return sboConnection;
        }

        public SboConnectionString GetSboConnectionStringForDirectConnection(SboConnection sboConn)
        {
            // Resolution runs only while nothing is cached, so the sboConn argument is ignored
            // once a string has been found. A null result is retried on later calls.
            if (m_sboConnectionStringForDirectConnection == null)
            {
                if (this.OnGetSboConnectionStringForDirectConnection != null)
                {
                    // The handler needs some connection: the argument if given, else the shared
                    // one, else a new unopened connection carrying the base connection string.
                    if (sboConn == null)
                    {
                        sboConn = m_sboConnection;
                        if (sboConn == null)
                        {
                            sboConn = new SboConnection();
                            sboConn.ConnectionStringObject = m_sboConnectionString;
                        }
                    }

                    this.OnGetSboConnectionStringForDirectConnection(
                        sboConn, ref m_sboConnectionStringForDirectConnection);
                }
                else if (m_sboConnectionString != null)
                {
                    // Without a handler, the base string is reused for direct access only when it
                    // uses trusted authentication or carries both a database user name and
                    // password.
                    if (m_sboConnectionString.UseTrusted ||
                       (!string.IsNullOrEmpty(m_sboConnectionString.DbUserName) && !string.IsNullOrEmpty(m_sboConnectionString.DbPassword)))
                    {
                        m_sboConnectionStringForDirectConnection = m_sboConnectionString;
                    }
                }
            }

            // Every call pushes the current result, which may be null, to the common manager.
            TordeniaDbConnectionMgrCommon.GI.SetConnectionSource(m_sboConnectionStringForDirectConnection);
            return m_sboConnectionStringForDirectConnection;
        }

        [System.CLSCompliant(false)]
        public void SetConnectionSource(Company company)
        {
            // Only sets the shared SBO connection and leaves the connection strings untouched.
            m_sboConnection = new SboConnection(company);
        }

        public void SetConnectionSource(string sboConnectionString)
        {
            SboConnectionString dbStr = SboConnectionString.ParseStringToObject(sboConnectionString, true);
            SetConnectionSource(dbStr);
        }

        public void SetConnectionSource(SboConnectionString sboConnectionString)
        {
            m_sboConnectionString = sboConnectionString;
            // A direct string that was already resolved is replaced by the new base string without
            // re-running the handler. An unresolved one stays null and is resolved lazily later.
            if (m_sboConnectionStringForDirectConnection != null)
            {
                m_sboConnectionStringForDirectConnection = sboConnectionString;
            }

            TordeniaDbConnectionMgrCommon.GI.SetConnectionSource(sboConnectionString);
        }

        void Current_TransactionCompleted(object sender, TransactionEventArgs e)
        {
            s_log.DebugFormat("Current_TransactionCompleted(...) for {0}", e.Transaction.TransactionInformation.LocalIdentifier);

            TransactionConnections list;
            // Drops the transaction's entry so its identifier no longer maps to the recorded
            // connections. Nothing else happens here.
            if (m_openDbConnections.TryGetValue(e.Transaction.TransactionInformation.LocalIdentifier, out list))
            {
                m_openDbConnections.Remove(e.Transaction.TransactionInformation.LocalIdentifier);
            }
        }

        public static void CleanupPool()
        {
            // Does nothing when the pool has no instance.
            if (SboConnectionPool.GetInstance != null)
            {
                SboConnectionPool.GetInstance.Cleanup();
            }
        }

        /// <summary>
        /// A value type, so the default entry has both connections null. Any change is made by
        /// storing a new instance in the dictionary.
        /// </summary>
        private struct TransactionConnections
        {
            public TransactionConnections(SboConnection sbo, TordeniaDbConnectionDirect direct)
            {
                Sbo = sbo;
                Direct = direct;
            }

            public bool IsEmpty { get { return Sbo == null && Direct == null; } }

            public SboConnection Sbo;
            public TordeniaDbConnectionDirect Direct;
        }
    }
}
