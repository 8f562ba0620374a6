using System;
using System.Reflection;
using Fensanix.Foundation;
using Fensanix.Foundation.Diagnostics;
using Fensanix.Foundation.Data.Sbo.Providers;
using Fensanix.Foundation.Collections;
using Fensanix.Foundation.Data.Sbo.Utilities;
using System.Transactions;

namespace Fensanix.Foundation.Data.Sbo
{

    /// <summary>
    /// Implements ITordeniaDbConnectionProvider. 
    /// SBO Database connections can be acquired either via a direct connection or via the DI API.
    /// </summary>
    public class TordeniaDbConnectionMgr : ITordeniaDbConnectionProvider
    {
        private static readonly ILog s_log = LogProvider.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        private SboConnection m_sboConnection;
        private SboConnectionString m_sboConnectionString;
        private SboConnectionString m_sboConnectionStringForDirectConnection;

        /// <summary>
        /// One entry per ambient transaction, keyed by its local identifier; an entry lives until
        /// that transaction completes.
        /// </summary>
        private readonly TordeniaDictionary<string, TransactionConnections> m_openDbConnections = new TordeniaDictionary<string, TransactionConnections>();

        public TordeniaDbConnectionMgr() { }

        /// <summary>
        /// Shared global instance.
        /// </summary>
        public static readonly TordeniaDbConnectionMgr GI = new TordeniaDbConnectionMgr();

        public delegate void GetSboConnectionStringForDirectConnectionDelegate(SboConnection sboConn, ref SboConnectionString connStr);
        public event GetSboConnectionStringForDirectConnectionDelegate OnGetSboConnectionStringForDirectConnection;

        /// <summary>
        /// The direct and DI API connections reused inside one transaction; either may be null.
        /// </summary>
        private struct TransactionConnections
        {
            public SboConnection Sbo;
            public TordeniaDbConnectionDirect Direct;
            public TransactionConnections(SboConnection sbo, TordeniaDbConnectionDirect direct)
            {
                Sbo = sbo;
                Direct = direct;
            }
            public bool IsEmpty { get { return Sbo == null && Direct == null; } }
        }
        
        public bool IsAddOnStartingMode { get; set; }

        /// <summary>
        /// Picks the implementation from the server type: every listed SQL Server type uses the SQL
        /// class, HANA its own, anything else throws.
        /// </summary>
        public static TordeniaDbConnectionDirect GetDirectConnection(SboConnectionString sboConnStr)
        {
            switch (sboConnStr.ServerType)
            {
                case SboServerType.MSSQL:
                case SboServerType.MSSQL2005:
                case SboServerType.MSSQL2008:
                case SboServerType.MSSQL2012:
                case SboServerType.MSSQL2014:
                case SboServerType.MSSQL2016:
                case SboServerType.MSSQL2017:
                case SboServerType.MSSQL2019:
                case SboServerType.MSSQL2022:
                    return new TordeniaDbConnectionSql(sboConnStr);
                case SboServerType.HANA:
                    return (new TordeniaDbConnectionHana(sboConnStr));
                default:
                    throw new NotSupportedException(String.Format("SboServerType {0}", sboConnStr.ServerType));
            }
        }

        /// <summary>
        /// Returns an open database connection.
        /// When a transaction exists a database connection that has been established for the current transaction may be returned, for specific implementations.
        /// The default preferred connection type is TordeniaDbConnectionType.Default.
        /// the default SBO user and password are used as connection credentials.
        /// 
        /// </summary>
        /// <param name="preferredType">Db Connection Type</param>
        /// <param name="sboUsername">Custom sboUsername</param>
        /// <param name="sboPassword">Custom sboPassword</param>
        public TordeniaDbConnection GetOpenDbConnection(TordeniaDbConnectionType preferredType = TordeniaDbConnectionType.Default, String sboUsername = null, String sboPassword = null)
        {

            // Locks the per-transaction map so concurrent callers in the same transaction cannot
            // both create and register a connection.
            lock (m_openDbConnections)
            {
                var existing = new TransactionConnections();

                if (Transaction.Current != null && m_openDbConnections.TryGetValue(Transaction.Current.TransactionInformation.LocalIdentifier, out existing))
                {
                    // Default prefers a direct connection over the DI API one when both exist for
                    // the transaction.
                    if ((preferredType == TordeniaDbConnectionType.Default || preferredType == TordeniaDbConnectionType.Direct) && existing.Direct != null)
                    {
                        s_log.DebugFormat("GetOpenDbConnection(prefType {0}) for {1} -> {2}", preferredType, (Transaction.Current != null ? Transaction.Current.TransactionInformation.LocalIdentifier : "<no transaction>"), existing.Direct.GetType().Name);

                        // Reuse takes a reference, so the caller's Close does not close the
                        // connection others still use.
                        existing.Direct.AddRef();
                        return existing.Direct;
                    }
                    else if ((preferredType == TordeniaDbConnectionType.Default || preferredType == TordeniaDbConnectionType.Sbo) && existing.Sbo != null)
                    {
                        s_log.DebugFormat("GetOpenDbConnection(prefType {0}) for {1} -> {2}", preferredType, (Transaction.Current != null ? Transaction.Current.TransactionInformation.LocalIdentifier : "<no transaction>"), existing.Sbo.GetType().Name);

                        existing.Sbo.AddRef();
                        return existing.Sbo;
                    }
                    else
                    {
                        // Falls through to create a new connection; existing still holds the other
                        // type, and it is kept when the entry is rewritten below.
                        s_log.WarnFormat("The prefType {0} does not match the type {1} for the current transaction.", preferredType, existing.Direct?.ConnectionType ?? existing.Sbo.ConnectionType);
                    }
                }

                if (preferredType == TordeniaDbConnectionType.Default || preferredType == TordeniaDbConnectionType.Direct)
                {
                    try
                    {
                        // We use the direct connection if there is a ConnectionString for the CompanyDB connected to the DI API

                        GetSboConnectionStringForDirectConnection(null);

                        // With Default, a direct connection is tried only when a direct connection
                        // string exists; with explicit Direct it is tried anyway, and a null
                        // string fails inside the try.
                        if (preferredType == TordeniaDbConnectionType.Direct || m_sboConnectionStringForDirectConnection != null)
                        {
                            var direct = GetDirectConnection(m_sboConnectionStringForDirectConnection);

                            // Open() needs to be called after SetConnection() which is done
                            // GetDirectConnection so the connection string is populated
                            direct.Open();

                            // We keep the direct connection automatically while the transaction is open
                            if (Transaction.Current != null)
                            {
                                // The completion handler is attached only on the first
                                // registration for a transaction, so it runs once.
                                if (existing.IsEmpty)
                                {
                                    Transaction.Current.TransactionCompleted += Current_TransactionCompleted;
                                }
                                m_openDbConnections[Transaction.Current.TransactionInformation.LocalIdentifier] = new TransactionConnections(existing.Sbo, direct);
                            }

                            s_log.DebugFormat("GetOpenDbConnection(prefType {0}) for {1} -> {2}", preferredType, (Transaction.Current != null ? Transaction.Current.TransactionInformation.LocalIdentifier : "<no transaction>"), direct.GetType().Name);
                            return direct;
                        }
                    }
                    catch (Exception ex)
                    {
                        s_log.Warn("Failed to obtain a connection of type Direct", ex);
                        // During add-on start-up, or when Default was asked for, a failing direct
                        // connection falls back to the DI API instead of throwing.
                        if (preferredType == TordeniaDbConnectionType.Direct && !IsAddOnStartingMode)
                        { throw new FensanixException(FensanixErrors.DirectConnectionDoesnotWork(s_log),ex); }
                    }

                    // Recursion with Sbo goes straight to the DI API branch and does not loop back
                    // here. The lock is re-entrant on the same thread.
                    return GetOpenDbConnection(TordeniaDbConnectionType.Sbo, sboUsername, sboPassword);
                }

                if (preferredType == TordeniaDbConnectionType.Sbo)
                {
                    // A connection set through SetConnectionSource is shared and
                    // reference-counted; otherwise a new one is built from a copy of the parsed
                    // connection string.
                    var sbo = m_sboConnection;
                    if (sbo != null)
                    {
                        sbo.AddRef();
                        // sbo.EnlistTransaction(...) can be used by the client
                        if (Transaction.Current != null)
                        {
                            sbo.EnlistTransaction(Transaction.Current);
                        }
                    }
                    else
                    {
                        sbo = new SboConnection();
                        // Round-trips through a string so the new connection gets its own object,
                        // not the manager's.
                        sbo.ConnectionStringObject = SboConnectionString.ParseStringToObject(m_sboConnectionString.ToString(true));

                        if (sboUsername != null)
                        {
                            // Custom credentials are used only when a user name is given; the
                            // password alone is ignored.
                            sbo.Open(sboUsername, sboPassword);
                        }
                        else
                        {
                            sbo.Open();
                        }
                    }

                    // We keep the SBO connection automatically while the transaction is open
                    if (Transaction.Current != null)
                    {
                        if (existing.IsEmpty)
                        {
                            System.Transactions.Transaction.Current.TransactionCompleted += Current_TransactionCompleted;
                        }

                        m_openDbConnections[System.Transactions.Transaction.Current.TransactionInformation.LocalIdentifier] = new TransactionConnections(sbo, existing.Direct);
                    }

                    s_log.DebugFormat("GetOpenDbConnection(prefType {0}) for {1} -> {2}", preferredType, (Transaction.Current != null ? Transaction.Current.TransactionInformation.LocalIdentifier : "<no transaction>"), sbo.GetType().Name);
                    return sbo;
                }            
            }       
            
            // Reached only for a preferred type that is neither Default, Direct nor Sbo.
            s_log.DebugFormat("GetOpenDbConnection(prefType {0}) for {1}", preferredType, (Transaction.Current != null ? Transaction.Current.TransactionInformation.LocalIdentifier : "<no transaction>"));
            throw new FensanixException(FensanixErrors.RequestedDbConnectionTypeNotAvailable(s_log, preferredType.ToString()));
        }


        /// <summary>
        /// Probes by opening and closing a new direct connection; any failure, including a missing
        /// connection string, yields false.
        /// </summary>
        public bool IsDirectConnectionWorking()
        {
            try
            {
                GetSboConnectionStringForDirectConnection(null);

                var direct = GetDirectConnection(m_sboConnectionStringForDirectConnection);
                direct.Open();
                direct.Close();
            }
            catch
            {
                return false;
            }
            return true;
        }


        public TordeniaDbConnectionDirect GetOpenDirectConnection(bool useSecondarySboConnection = false)
        {
            // Without a direct connection string a Direct request fails, or in add-on starting
            // mode falls back to the add-on's DI API connection, which is no direct connection and
            // would first be enlisted in the caller's transaction (on a thread of its own, beside
            // the add-on's): it fails here, as outside starting mode.
            if (GetSboConnectionStringForDirectConnection(null) == null)
            {
                throw new FensanixException(FensanixErrors.DirectConnectionDoesnotWork(s_log));
            }
            var conn = (TordeniaDbConnectionDirect)GetOpenDbConnection(TordeniaDbConnectionType.Direct);

            if (useSecondarySboConnection)
            {
                // Secondary connection is there for customers that use direct connections 
                // but still need some of the DI methods in their code for different modules.
                // For example evaluating the formatted search results (DoQuery()). 
                // Also the formatted search has to happen outside the current transaction when 
                // multiple warehouses are searched in a query.
                conn.SetSecondaryConnection(GetOpenSboConnection());
            }

            return conn;
        }

        public SboConnection GetOpenSboConnection(String sboUsername = null, String sboPassword = null)
        {
            var conn = (SboConnection)GetOpenDbConnection(TordeniaDbConnectionType.Sbo, sboUsername, sboPassword);

            // The first DI API connection decides the global user names for the process; later
            // calls leave them unchanged.
            if (SboHelper.SboUsername == null)
            {
                SboHelper.SboUsername = conn.Company.UserName;
                SboHelper.SboUsernameWithoutSingleSignOn = sboUsername;
            }

            return conn;
        }

        /// <summary>
        /// Get the connection string.
        /// When the connection string was not already set you can either
        /// get an SboConnection passed which the user entered before 
        /// which is used to read the secured information from the configuration table,
        /// or read the information from the sbo system directly 
        /// </summary>
        /// <param name="sboConn"></param>
        public SboConnectionString GetSboConnectionStringForDirectConnection(SboConnection sboConn)
        {
            // Resolved once and cached; a null result is not cached, so resolution runs again on
            // the next call.
            if (m_sboConnectionStringForDirectConnection == null)
            {
                if (OnGetSboConnectionStringForDirectConnection != null)
                {
                    if (sboConn == null)
                        sboConn = m_sboConnection;
                    if (sboConn == null)
                    {
                        sboConn = new SboConnection();
                        sboConn.ConnectionStringObject = m_sboConnectionString;
                    }
                    // The handler may set the string through the ref argument; leaving it null
                    // means no direct connection.
                    OnGetSboConnectionStringForDirectConnection(sboConn, ref m_sboConnectionStringForDirectConnection);
                }
                else if (m_sboConnectionString != null)
                {
                    // Direct access only with trusted login or both a database user and password;
                    // otherwise it stays null and Default uses the DI API.
                    if (m_sboConnectionString.UseTrusted ||
                        (!String.IsNullOrEmpty(m_sboConnectionString.DbUserName) && !String.IsNullOrEmpty(m_sboConnectionString.DbPassword)))
                    {
                        m_sboConnectionStringForDirectConnection = m_sboConnectionString;
                    }
                }
            }

            return m_sboConnectionStringForDirectConnection;
        }

        /// <summary>
        /// Configures the TordeniaDbConnectionMgr (GlobalInstance.GI) such that DB connections of type TordeniaDbConnectionType.Sbo can be obtained via the DI API.
        /// After this call the CompanyDB will not change for one instance of this SBO Addon.
        /// </summary>
        [System.CLSCompliant(false)]
        public void SetConnectionSource(SAPbobsCOM.Company company)
        {
            m_sboConnection = new SboConnection(company);
        }

        /// <summary>
        /// Configures the TordeniaDbConnectionMgr (GlobalInstance.GI) such that DB connections of type TordeniaDbConnectionType.Sbo can be obtained via the DI API.
        /// If also SQL Server credentials are provided then DB Connections of type TordeniaDbConnectionType.Direct can be obtained as well.
        /// After this call the CompanyDB will not change for one instance of this SBO Addon.
        /// </summary>
        /// <param name="sboConnectionString">Only Company DB, Server, SBO User and Password need to be specified.</param>
        /// 
        public void SetConnectionSource(String sboConnectionString)
        {
            var tordeniaSboConnectionString = SboConnectionString.ParseStringToObject(sboConnectionString);
            SetConnectionSource(tordeniaSboConnectionString);
        }

        /// <summary>
        /// Configures the TordeniaDbConnectionMgr (GlobalInstance.GI) such that DB connections of type TordeniaDbConnectionType.Sbo can be obtained via the DI API.
        /// If also SQL Server credentials are provided then DB Connections of type TordeniaDbConnectionType.Direct can be obtained as well.
        /// After this call the CompanyDB will not change for one instance of this SBO Addon.
        /// </summary>
        public void SetConnectionSource(SboConnectionString sboConnectionString)
        {
            m_sboConnectionString = sboConnectionString;

            // Replaces the cached direct string only when one was already resolved; otherwise it
            // is resolved lazily from the new source.
            if (m_sboConnectionStringForDirectConnection != null)
            {
                m_sboConnectionStringForDirectConnection = sboConnectionString;
            }
        }

        /// <summary>
        /// Drops the transaction's entry so later transactions never reuse its connections. The map
        /// lock is taken here as in GetOpenDbConnection, since the transaction may complete on
        /// another thread.
        /// </summary>
        void Current_TransactionCompleted(object sender, TransactionEventArgs e)
        {
            s_log.DebugFormat("Current_TransactionCompleted(...) for {0}",  e.Transaction.TransactionInformation.LocalIdentifier);

            TransactionConnections existing;

            lock (m_openDbConnections)
            {
                if (m_openDbConnections.TryGetValue(e.Transaction.TransactionInformation.LocalIdentifier, out existing))
                {
                    m_openDbConnections.Remove(e.Transaction.TransactionInformation.LocalIdentifier);
                }
            }
        }

        /// <summary>
        /// Closes and release connections that are in the pool and not currently in use
        /// </summary>
        public static void CleanupPool()
        {
            if (SboConnectionPool.GetInstance != null)
                SboConnectionPool.GetInstance.Cleanup();
        }
    }
}
