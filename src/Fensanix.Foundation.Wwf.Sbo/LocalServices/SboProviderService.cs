/*
 * Implements ISboProviderService as a workflow service that opens SQL, HANA or SBO connections,
 * runs callers' delegates on them and keeps the logged-on SBO user for each session id. Most entry
 * points wrap their work in a delegate and pass it to InvokeMethodWithDbConnection. That method
 * runs the delegate on the thread of SboHelper.UiControl when one is set and on the calling thread
 * otherwise, inside a transaction scope, retrying on deadlock or time-out. GetOpenDbConnection
 * takes credentials either from the connection string or from the m_sessions map that LogOn fills.
 * Calls that pass a null username therefore need a prior successful LogOn. A successful logon also
 * starts a static timer that periodically forces garbage collection.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Globalization;
using System.Transactions;
using System.Reflection;

using Fensanix.Foundation.Data.Sbo;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Foundation.Data.Sbo.Providers;
using Fensanix.Foundation.Diagnostics;
using Fensanix.Foundation.Utilities;
using Fensanix.Foundation.Wwf.Sbo.DataObjects;
using Fensanix.Foundation.Data.Sbo.Utilities;
using System.Configuration;
using Fensanix.Foundation.Collections;
using Fensanix.Foundation.Wwf.Sbo.LocalServices;
using System.Runtime.InteropServices;
using Fensanix.Foundation.Data.SqlClient;
using Fensanix.Foundation.Data.DbClient;
using Fensanix.Foundation.Data.HanaClient;
using Fensanix.Foundation.Workflows.Wwf;
using System.Workflow.Runtime;
using System.Linq;

using Timer = System.Timers.Timer;
using ElapsedEventArgs = System.Timers.ElapsedEventArgs;
using System.Windows.Forms;

namespace Fensanix.Foundation.Wwf.Sbo.LocalServices
{
	/// <summary>
	/// Gives acces to SBO
	/// </summary>
	public class SboProviderService : WorkflowService, ISboProviderService, ITordeniaDbConnectionProvider
    {
        private static readonly ILog s_log = LogProvider.GetLogger( MethodBase.GetCurrentMethod().DeclaringType );
        /// <summary>
        /// Parsed form of the connection string, read for the server type (SQL versus HANA) and for
        /// the fallback credentials used when a debugger is attached.
        /// </summary>
        private readonly SboConnectionString m_connectionStringObj;
        private readonly string m_connectionString;

        /// <summary>
        /// Read once when the type is initialised, so changing the app setting later has no effect
        /// on a running process. The retry loops run from 0 up to and including this value, so the
        /// default of 3 gives four attempts in all, and 0 gives one attempt with no retry.
        /// </summary>
        private static readonly int s_numberOfRetriesDeadlock = GetNumberOfRetriesDeadlock();

        /// <summary>
        /// Static, so all instances share one timer; each successful logon stops and replaces it.
        /// </summary>
        private static Timer s_memoryCleanerTimer;
        /// <summary>
        /// Seconds between memory cleanups, also static; a non-zero configured frequency overwrites
        /// it at logon, and a value of zero or less leaves the timer off.
        /// </summary>
        private static int s_memoryRefreshInterval = 10;

        /// <summary>
        /// Logon duration in seconds as invariant text, written by LogOnWithSessionId and saved as
        /// feedback data by LogOffWithSessionId; it stays null until a logon succeeds.
        /// </summary>
        private string m_startupDurationSecondsString;

        /// <summary>
        /// Default and config key for the deadlock retry count; the key name also appears in the
        /// log message written when retries run out.
        /// </summary>
        private static class Definitions
        {
            public const int DEFAULT_NUMBER_OF_RETRIES_DEADLOCK = 3;
            public const string CONFIG_KEY_NUMBER_OF_RETRIES_DEADLOCK = "NumberOfRetriesDeadlock";
        }
        /// <summary>
        /// Win32 call used by the memory cleaner; passing -1 for both sizes asks Windows to trim
        /// the process working set.
        /// </summary>
        [DllImport("kernel32.dll", EntryPoint = "SetProcessWorkingSetSize")]
        private static extern int SetProcessWorkingSetSize(IntPtr process, int minimumWorkingSetSize, int maximumWorkingSetSize);

        /// <summary>
        /// Maps a session id to the credentials that logged on with it, filled by
        /// LogOnWithSessionId and emptied by LogOffWithSessionId.
        /// </summary>
        readonly TordeniaDictionary<string, SboUserInfo> m_sessions = new TordeniaDictionary<string, SboUserInfo>();

        /// <summary>
        /// Constructor. Default usage.
        /// </summary>
        public SboProviderService( string connectionString )
        {
            m_connectionString = connectionString;
            // Parsing happens once here, so every later choice between SQL and HANA comes from the
            // server type fixed at construction.
            m_connectionStringObj = SboConnectionString.ParseStringToObject( ConnectionString, true );
        }

        private static int GetNumberOfRetriesDeadlock()
        {
            // A missing, empty or non-numeric setting falls back to the default; for example "5"
            // gives 5 retries and "abc" gives 3.
            var strValue = ConfigurationManager.AppSettings[Definitions.CONFIG_KEY_NUMBER_OF_RETRIES_DEADLOCK];
            if( !string.IsNullOrEmpty( strValue ) && int.TryParse( strValue, out var intValue ) )
            {
                return intValue;
            }

            return Definitions.DEFAULT_NUMBER_OF_RETRIES_DEADLOCK;
        }

        /// <summary>
        /// Gets the connection string of the SboProviderService.
        /// </summary>
        /// <value>The connection string.</value>
        string ConnectionString
		{
            get
			{
                return m_connectionString;
			}
		}

		/// <summary>
        /// Gets an opened connection to the database or to SBO.
        /// </summary>
        /// <returns>An opened TordeniaDbConnection</returns>
        TordeniaDbConnection GetOpenDbConnection( bool useSboConnection, bool useUserNameOfConnectionString, string username, string password )
		{
            TordeniaDbConnection conn;
            // Without the SBO flag a plain database connection is chosen from the server type: a
            // HANA server gets a HANA connection and every other type gets a SQL connection.
            if (!useSboConnection)
            {
                if (m_connectionStringObj.ServerType != SboServerType.HANA)
                {
                    conn = new TordeniaDbConnectionSql( ConnectionString, true );
                }
                else
                {
                    conn = new TordeniaDbConnectionHana( ConnectionString );
                }
            }
            else
            {
                conn = new SboConnection( ConnectionString );
            }

            // With this flag the connection opens with the credentials in the connection string
            // and the username and password arguments are ignored.
            if (useUserNameOfConnectionString)
            {
                conn.Open();
            }
            else
            {
                // A null username makes GetSboUser look up the logged-on session user and throw if
                // there is none; any other username is used with the given password.
                var sboUser = GetSboUser(username, password);
                conn.Open(sboUser.Username, sboUser.Password);
            }
            return conn;
		}

        /// <summary>
        /// Gets the SBO user.
        /// </summary>
	    SboUserInfo GetSboUser(string username, string password)
        {
            // Takes the first session in m_sessions, so with several sessions logged on the result
            // depends on the map's enumeration order.
            return GetSboUserWithSessionId(GetSessionId(), username, password);
        }


        SboUserInfo GetSboUserWithSessionId(string sessionId, string username, string password)
        {
            // The lock covers only this lookup; the writes to m_sessions in LogOnWithSessionId and
            // LogOffWithSessionId do not take it.
            lock (m_sessions)
            {
                SboUserInfo sboUser;

                // Only null asks for the session user; an empty username is not null and is
                // returned as given together with its password.
                if (username == null )
                {
                    // An unknown session id raises a FensanixException carrying the error built by
                    // FensanixErrors.NoUserIsLoggedOn, which also logs it.
                    if (!m_sessions.TryGetValue(sessionId, out sboUser))
                    {
                        throw new FensanixException( FensanixErrors.NoUserIsLoggedOn( s_log, sessionId ) );
                    }
                }
                else
                {
                    sboUser = new SboUserInfo() { Username = username, Password = password };
                }
                return sboUser;
            }
        }

        /// <summary>
        /// Gives the parameterless LogOn, LogOff, GetCurrentUser and GetSboUser a session id
        /// without the caller naming one.
        /// </summary>
        private string GetSessionId()
        {
            // Returns the key of the first entry enumerated; with an empty map it falls back to
            // the text of Guid.Empty, so a first LogOn without a session id stores under that key
            // and later parameterless calls find it as the only entry.
            if (m_sessions.Count > 0)
            {
                foreach (KeyValuePair<string, SboUserInfo> item in m_sessions) //return first Session
                    return item.Key;
            }
            return Guid.Empty.ToString();
        }

		/// <summary>
		/// Gets the SBO user.
		/// </summary>
		public SboUserInfo GetCurrentUser()
		{
			// Passing null as the username forces the session lookup, so this throws when no user
			// has logged on.
			return GetSboUser( null, null );
		}
        /// <summary>
        /// Gets the SBO user.
        /// </summary>
        public SboUserInfo GetCurrentUserWithSessionId(string sessionId)
        {
            return GetSboUserWithSessionId( sessionId, null, null );
        }


        public DataSet RunView(bool useUserNameOfConnectionString, string username, string password, string command)
        {
            // The closure captures the command text; it runs once per attempt on the connection
            // that InvokeMethodWithDbConnection opens, and converts the recordset to a DataSet.
            DelegateWithTordeniaDbConnection<DataSet> internalDelegate = delegate ( TordeniaDbConnection conn, object[] parameters )
            {
                ISboRecordset result = new TordeniaCommandProviderInternal(conn).RunQuery(command);
                return SboRecordsetHelper.ConvertRecordsetToDataSet(s_log, result);
            };

            // The query runs on a plain SQL or HANA connection, not through SBO, inside the
            // retrying transactional path.
            bool useSboConnection = false;
            return InvokeMethodWithDbConnection( useSboConnection, useUserNameOfConnectionString, username, password, internalDelegate );
        }

        /// <summary>
        /// Runs the view.
        /// </summary>
        /// <param name="useUserNameOfConnectionString">if set to <c>true</c> [use user name of connection string].</param>
        /// <param name="username">The username.</param>
        /// <param name="password">The password.</param>
        /// <param name="command">The command.</param>
        /// <param name="conn">The connection.</param>
        public DataSet RunViewWithoutTransaction(bool useUserNameOfConnectionString, string username, string password, string command, TordeniaDbConnection conn)
        {
            // Runs directly on the caller's connection; the credential arguments are not read, and
            // no transaction scope, retry or thread switch is added here.
            ISboRecordset result = new TordeniaCommandProviderInternal(conn).RunQuery(command);
            return SboRecordsetHelper.ConvertRecordsetToDataSet(s_log, result);
        }

		public object InvokeMethodOnProvider( bool useUserNameOfConnectionString, bool useSboConnection, string username, string password, Type sboProviderType, MethodInfo method, object[] parameters )
		{
			// The provider type needs a public parameterless constructor; one instance is created
			// per call and reused on every retry, with its Connection reassigned each time.
			var provider = (ISboProvider) Activator.CreateInstance( sboProviderType );

			DelegateWithTordeniaDbConnection<object> internalDelegate = delegate(TordeniaDbConnection conn, object[] subParameters)
																   {
																       // When an SBO connection was requested the provider
																       // must receive one; GetOpenDbConnection returns an
																       // SboConnection in that case, so this guards the
																       // delegate against other connection kinds.
																       if( useSboConnection && !( conn is SboConnection ) )
																       {
																           throw new ArgumentException( string.Format( "Parameter should contain a {0}", nameof( SboConnection ) ), "conn" );
																       }

																       provider.Connection = conn;

																       // Invoked by reflection on the provider instance
																       // with the caller's parameters; its return value
																       // becomes the result of the whole call.
																       return method.Invoke( provider, subParameters );
																   };

			return InvokeMethodWithDbConnection( useSboConnection, useUserNameOfConnectionString, username, password, internalDelegate, parameters );
		}

		/// <summary>
		/// Entry point that most other methods of this class route through, choosing the thread
		/// that runs the work.
		/// </summary>
		public T InvokeMethodWithDbConnection<T>( bool useSboConnection, bool useUserNameOfConnectionString, string username, string password, DelegateWithTordeniaDbConnection<T> methodDelegate, params object[] parameters )
		{
			// With no UI control registered, the work runs on the calling thread with the same
			// transaction and retry rules.
			if( SboHelper.UiControl == null )
			{
				return InvokeMethodWithDbConnectionOnThread( useSboConnection, useUserNameOfConnectionString, username, password, methodDelegate, parameters );
			}
			else
			{
				// Assigned inside the marshalled delegate and read after Invoke returns;
				// Control.Invoke waits for the delegate, so the value is set by then.
				T returnValue = default( T );

				// Each attempt opens a fresh connection and transaction scope on the UI thread;
				// for example, with three retries a deadlock on attempts 0 to 2 followed by
				// success on attempt 3 returns normally.
				for( int i = 0 ; i <= s_numberOfRetriesDeadlock ; i++ )
				{
					try
					{
                        ( SboHelper.UiControl as Control ).Invoke( ( MethodInvoker ) delegate

						{
							// The connection is opened inside the scope so it enlists in the
							// ambient transaction; leaving the scope without Complete rolls back
							// the work.
							using( TransactionScope trx = TordeniaDbConnection.GetNewTransactionScope() )
							{
								// Disposing the connection before Complete means it is closed
								// before the transaction commits when the scope is disposed.
								using( TordeniaDbConnection conn = GetOpenDbConnection( useSboConnection, useUserNameOfConnectionString, username, password ) )
								{
									returnValue = methodDelegate( conn, parameters );
								}
								// The scope is complete, no errors have been thrown
								trx.Complete();
							}
						} );

						return returnValue;
					}
					catch( Exception ex )
					{
						s_log.Error( ex );
						// Only errors that ExceptionsHelper classifies as deadlock or time-out are
						// retried; every other exception is rethrown at once after logging.
						if( !ExceptionsHelper.IsErrorDeadlockOrTimeout( ex ) )
						{
							// throw the exception further
							throw;
						}
						else
						{
							// On the last permitted attempt the error is rethrown instead of
							// retried; i then equals the configured retry count.
							if( i >= s_numberOfRetriesDeadlock )
							{
								s_log.ErrorFormat( "The max nr of retries ({0}) is reached. You can change the max nr of retries by setting the application configuration key '{1}'. The default is '{2}'", i, Definitions.CONFIG_KEY_NUMBER_OF_RETRIES_DEADLOCK, Definitions.DEFAULT_NUMBER_OF_RETRIES_DEADLOCK );
								// throw the exception further
								throw;
							}
							else
							{
                                    // no exception - we start the nex cycle
                                    s_log.Warn( $"We had a deadlock, time-out or SBO error. Retrying transaction ({i}).", ex );
							}
						}
					}
				}

				// Every pass of the loop either returns or rethrows on its final iteration, so
				// this line is reached only when the loop runs no iteration.
				throw new Exception( "If this error is thrown then there is a bug in the software :)" );
			}
		}

        /// <summary>
        /// Invokes the method with a DB connection on the current thread.
        /// </summary>
		public T InvokeMethodWithDbConnectionOnThread<T>( bool useSboConnection, bool useUserNameOfConnectionString, string username, string password, DelegateWithTordeniaDbConnection<T> methodDelegate, params object[] parameters )
		{
			T returnValue;

			// Same retry rules as the UI-thread path, but the scope and connection are created on
			// the calling thread.
			for( int i = 0 ; i <= s_numberOfRetriesDeadlock ; i++ )
			{
				try
				{
					// A new scope per attempt, so a rolled-back attempt leaves nothing behind for
					// the next one.
					using( TransactionScope trx = TordeniaDbConnection.GetNewTransactionScope() )
					{
						using( TordeniaDbConnection conn = GetOpenDbConnection( useSboConnection, useUserNameOfConnectionString, username, password ) )
						{
							returnValue = methodDelegate( conn, parameters );
						}
						// The scope is complete, no errors have been thrown
						trx.Complete();
					}

					return returnValue;
				}
				catch( Exception ex )
				{
					s_log.Error( ex );
					if( !ExceptionsHelper.IsErrorDeadlockOrTimeout( ex ) )
					{
						// throw the exception further
						throw;
					}
					else
					{
						// With the default of 3, attempt i = 3 is the fourth and last; its
						// deadlock is logged with the count and rethrown.
						if( i >= s_numberOfRetriesDeadlock )
						{
							s_log.ErrorFormat( "The max nr of retries ({0}) is reached. You can change the max nr of retries by setting the application configuration key '{1}'. The default is '{2}'", i, Definitions.CONFIG_KEY_NUMBER_OF_RETRIES_DEADLOCK, Definitions.DEFAULT_NUMBER_OF_RETRIES_DEADLOCK );
							// throw the exception further
							throw;
						}
						else
						{
                            // no exception - we start the nex cycle
                            s_log.Warn( $"We had a deadlock, time-out or SBO error. Retrying transaction ({i}).", ex );
						}
					}
				}
			}

			throw new Exception( "If this error is thrown then there is a bug in the software :)" );
        }

        /// <summary>
        /// Same retry loop without a transaction scope, so work done on an attempt before a
        /// deadlock is not rolled back by this method.
        /// </summary>
        public T InvokeMethodWithDbConnectionOnThreadWithoutTransaction<T>(bool useSboConnection, bool useUserNameOfConnectionString, string username, string password, DelegateWithTordeniaDbConnection<T> methodDelegate, params object[] parameters)
        {
            T returnValue;

            for (int i = 0; i <= s_numberOfRetriesDeadlock; i++)
            {
                try
                {
                    // Disposing the connection after each attempt means a retry always starts with
                    // a newly opened connection.
                    using (TordeniaDbConnection conn = GetOpenDbConnection(useSboConnection, useUserNameOfConnectionString, username, password))
                    {
                        returnValue = methodDelegate(conn, parameters);
                    }

                    return returnValue;
                }
                catch (Exception ex)
                {
                    s_log.Error(ex);
                    if (!ExceptionsHelper.IsErrorDeadlockOrTimeout(ex))
                    {
                        // throw the exception further
                        throw;
                    }
                    else
                    {
                        if (i >= s_numberOfRetriesDeadlock)
                        {
                            s_log.ErrorFormat("The max nr of retries ({0}) is reached. You can change the max nr of retries by setting the application configuration key '{1}'. The default is '{2}'", i, Definitions.CONFIG_KEY_NUMBER_OF_RETRIES_DEADLOCK, Definitions.DEFAULT_NUMBER_OF_RETRIES_DEADLOCK);
                            // throw the exception further
                            throw;
                        }
                        else
                        {
                            // no exception - we start the nex cycle
                            s_log.Warn($"We had a deadlock, time-out or SBO error. Retrying transaction ({i}).", ex);
                        }
                    }
                }
            }

            throw new Exception("If this error is thrown then there is a bug in the software :)");
        }

		public T InvokeMethodWithDbConnectionWithoutTransaction<T>( bool useSboConnection, bool useUserNameOfConnectionString, string username, string password, DelegateWithTordeniaDbConnection<T> methodDelegate, params object[] parameters )
		{
			// With no UI control this path retries on deadlock; the UI-thread path below makes
			// only one attempt.
			if( SboHelper.UiControl == null )
			{
				return InvokeMethodWithDbConnectionOnThreadWithoutTransaction( useSboConnection, useUserNameOfConnectionString, username, password, methodDelegate, parameters );
			}
			// Set by the marshalled delegate; Control.Invoke blocks until the delegate finishes,
			// so it is ready when read.
			T returnValue = default(T);
			try
			{
                ( SboHelper.UiControl as Control ).Invoke( ( MethodInvoker ) delegate
                                                    {
                                                        using( TordeniaDbConnection conn = GetOpenDbConnection( useSboConnection, useUserNameOfConnectionString, username, password ) )
                                                        {
                                                            returnValue = methodDelegate( conn, parameters );
                                                        }
                                                    }
					);
				return returnValue;
			}
			catch( Exception e )
			{
				// Every failure is logged and rethrown unchanged, without any retry.
				s_log.Error( e );
				throw;
			}
		}

		public T InvokeMethodWithDbConnection<T>( bool useUserNameOfConnectionString, string username, string password, DelegateWithSboConnection<T> methodDelegate, params object[] parameters )
		{
			// Adapts the caller's SBO-typed delegate to the general delegate form, casting the
			// connection back to SboConnection.
			DelegateWithTordeniaDbConnection<T> internalDelegate = delegate ( TordeniaDbConnection conn, object[] subParameters )
			{
				SboConnection sboConnection = conn as SboConnection;
				if( sboConnection == null )
				{
					throw new ArgumentException( string.Format( "Parameter should contain a {0}", nameof( SboConnection ) ), "conn" );
				}
				return methodDelegate( sboConnection, subParameters );
			};

			// Forces an SBO connection, so the cast in the adapter succeeds for connections opened
			// by GetOpenDbConnection.
			return InvokeMethodWithDbConnection( true, useUserNameOfConnectionString, username, password, internalDelegate, parameters );
		}

		/// <summary>
		/// Invokes the method.
		/// </summary>
		/// <param name="useUserNameOfConnectionString">If set to <c>true</c> [use user name of connection string].</param>
		/// <param name="username">The username.</param>
		/// <param name="password">The password.</param>
		/// <param name="methodDelegate">Delegate method.</param>
		/// <param name="parameters">The parameters.</param>
		public T InvokeMethodWithSboConnection<T>( bool useUserNameOfConnectionString, string username, string password, DelegateWithSboConnection<T> methodDelegate, params object[] parameters )
		{
			// Same adaptation as InvokeMethodWithDbConnection with an SBO delegate; both always
			// request an SBO connection.
			DelegateWithTordeniaDbConnection<T> internalDelegate = delegate( TordeniaDbConnection conn, object[] subParameters )
															  {
                                                                  SboConnection sboConnection = conn as SboConnection;
                                                                  if( sboConnection == null )
                                                                  {
                                                                      throw new ArgumentException( string.Format( "Parameter should contain a {0}", nameof( SboConnection ) ), "conn" );
                                                                  }
                                                                  return methodDelegate( sboConnection, subParameters );
															  };

            // Takes the transactional, retrying path, on the UI thread when a control is
            // registered.
            return InvokeMethodWithDbConnection( true, useUserNameOfConnectionString, username, password, internalDelegate, parameters );
        }

		/// <summary>
		/// Logs on to SBO.
		/// </summary>
		/// <param name="username">The username.</param>
		/// <param name="password">The password.</param>
		/// <returns>
		/// An error message if something went wrong, null otherwise.
		/// </returns>
		public FensanixError LogOn(string username, string password)
        {
            // Uses the first existing session id, or the fallback id when none exists, so repeated
            // parameterless logons replace the same entry.
            return LogOnWithSessionId(GetSessionId(), username, password);
        }

        public FensanixError LogOnWithSessionId(string sessionId, string username, string password)
		{
			// Started before the credentials are resolved so the recorded duration covers the
			// whole logon, including the thread switch.
			var swatch = System.Diagnostics.Stopwatch.StartNew();
			// Credentials are filled in only when a debugger is attached and both username and
			// password are empty; otherwise they are used as given.
			if ( System.Diagnostics.Debugger.IsAttached && string.IsNullOrEmpty( username ) && string.IsNullOrEmpty( password ) )
			{
				// The configuration flag takes precedence; when it is off, the connection-string
				// credentials are used, but only if both are present.
				if (ConfigMgr.GI.LoginWithoutCredentialsIntoMobileClientWhenManagerPasswordIsManagerAndDebuggerIsAttached)
				{
					username = "manager";
					password = "manager";
				}
				else if ( !string.IsNullOrEmpty( m_connectionStringObj.UserName ) && !string.IsNullOrEmpty( m_connectionStringObj.Password) )
				{ 
					username = m_connectionStringObj.UserName;
					password = m_connectionStringObj.Password;
				}
			}

            try
            {
                MethodInvoker logOnWork = delegate
                {
                    // The open runs inside a transaction, on the UI control's thread when one is
                    // registered and on the calling thread otherwise. The static
                    // SboHelperBase fields are set only after Open succeeds.
                    using (TransactionScope trx = TordeniaDbConnection.GetNewTransactionScope())
                    {
                        // A fresh SBO connection is used only to check the credentials and capture
                        // the SBO user name, and is disposed at the end of the block.
                        using (SboConnection conn = new SboConnection())
                        {
                            conn.ConnectionString = ConnectionString;
                            conn.Open(username, password);
                            // These SboHelper values are static, so a logon on any session
                            // overwrites them for the whole process.
                            SboHelper.SboUsername = username; //save to object
                            SboHelper.SboPassword = password;
                            SboHelper.SboUsernameWithoutSingleSignOn = conn.SboUserName; //we must save orginal user (if single sign on is activated)
                        }
                        // The scope is complete, no errors have been thrown
                        trx.Complete();
                    }
                };
                // Without a UI control the logon runs inline; with one it is marshalled to the
                // control's thread and this call waits for it.
                if (SboHelper.UiControl == null)
                {
                    logOnWork();
                }
                else
                {
                    (SboHelper.UiControl as Control).Invoke(logOnWork);
                }

				// Only reached when the open succeeded, since a failed open throws before this
				// point.
				SboUserInfo sboUser = new SboUserInfo() { Username = username, Password = password };
				// Runs after a successful open. A second LogOn without a LogOff on the same session id
				// replaces its user, as it replaced the shared credentials above.
				m_sessions[sessionId] = sboUser;

                // log usage duration
				m_startupDurationSecondsString = swatch.Elapsed.TotalSeconds.ToString( "N", System.Globalization.CultureInfo.InvariantCulture );
                // A configured frequency of zero keeps the current interval, which is 10 seconds
                // unless an earlier logon changed it.
                if( ConfigMgr.GI.MemoryCleanerFrequencyInSeconds != 0 )
                {
                    s_memoryRefreshInterval = ConfigMgr.GI.MemoryCleanerFrequencyInSeconds;
                }
                // Called on every successful logon, each time replacing the shared timer with a
                // new one.
                StartMemoryCleaner();

				// Null signals success; failures come back as the FensanixError taken from the
				// exception.
				return null;
			}
			catch (FensanixException tordeniaException)
			{
                // Only FensanixException is turned into a returned error; other exception types
                // propagate to the caller.
                s_log.Error( "Error when log on to SBO.", tordeniaException );
				return tordeniaException.Error;
			}
			catch (TargetInvocationException invocationException) when (invocationException.InnerException is FensanixException)
			{
				// Mono's Control.Invoke hands the delegate's exception back wrapped; Windows' hands it back as thrown.
				s_log.Error( "Error when log on to SBO.", invocationException.InnerException );
				return ((FensanixException)invocationException.InnerException).Error;
			}
		}

		private static void StartMemoryCleaner()
		{
            s_log.Debug( "StartMemoryCleaner - Begin" );

            // An interval of zero or less leaves any running timer untouched and starts none.
            if (s_memoryRefreshInterval > 0)
            {
                s_log.Debug( $"StartMemoryCleaner - Activate every {s_memoryRefreshInterval} seconds" );
                // Stopping and disposing the old timer keeps only one cleaner running even after
                // repeated logons.
                if (s_memoryCleanerTimer != null)
                {
                    s_memoryCleanerTimer.Stop();
                    s_memoryCleanerTimer.Dispose();
                }
                // The interval in seconds converts to milliseconds, for example 10 seconds to
                // 10000; AutoReset is left at its default, so the timer keeps firing.
                s_memoryCleanerTimer = new Timer( TimeSpan.FromSeconds( s_memoryRefreshInterval ).TotalMilliseconds ); //! Must be non-zero number
                s_memoryCleanerTimer.Elapsed += new System.Timers.ElapsedEventHandler( MemoryCleanerTimerElapsed );
                s_memoryCleanerTimer.Start();
            }

            s_log.Debug( $"StartMemoryCleaner - End" );
        }

        /// <summary>
        /// Runs on a timer thread, not the UI thread, at every elapsed interval.
        /// </summary>
        private static void MemoryCleanerTimerElapsed( object sender, ElapsedEventArgs e )
        {
            // WaitForPendingFinalizers lets finalizers queued by the collection run before the
            // working set is trimmed.
            GC.Collect();
            GC.WaitForPendingFinalizers();

            // Trimming happens only on Windows NT platforms; other platforms only get the
            // collection above.
            switch (Environment.OSVersion.Platform)
			{
                case PlatformID.Win32NT:
                    SetProcessWorkingSetSize( System.Diagnostics.Process.GetCurrentProcess().Handle, -1, -1);
                    break;
                case PlatformID.Unix:
                    // not needed in mono
					break;
            }
        }
        /// <summary>
        /// Logs off from SBO.
        /// </summary>
        public void LogOff()
        {
            LogOffWithSessionId(GetSessionId());
        }

        /// <summary>
        /// Logs off from SBO with session id.
        /// </summary>
        public void LogOffWithSessionId(string sessionId)
        {
            SboUserInfo result;
            try
            {
                // The feedback write uses its own transaction scope and a connection from
                // TordeniaDbConnectionMgr, not the service's own connection string.
                using (TransactionScope trx = TordeniaDbConnection.GetNewTransactionScope())
                {
                    using (TordeniaDbConnection conn = TordeniaDbConnectionMgr.GI.GetOpenDbConnection(TordeniaDbConnectionType.Sbo))
                    {
                        // Saves the logon duration recorded by the last successful
                        // LogOnWithSessionId; this runs whether or not the session id is known.
                        new TordeniaFeedbackProvider(conn).SaveFeedbackDataToDatabase(m_startupDurationSecondsString);

                        trx.Complete();
                    }
                }
            }
            catch (Exception e)
            {
                // Any failure while saving feedback is logged and swallowed, so logoff continues
                // to the session cleanup.
                s_log.Error(e);
            }

            // An unknown session id skips the pool cleanup and the removal, so logging off twice
            // does nothing the second time.
            if (m_sessions.TryGetValue(sessionId, out result))
            {
                try
                {
                    // Cleans the shared connection pool; a FensanixException here is logged and
                    // the session is still removed.
                    TordeniaDbConnectionMgr.CleanupPool();
                }
                catch (FensanixException tordeniaException)
                {
                    s_log.Error("Error when disconnecting from SBO.", tordeniaException);
                }
                m_sessions.Remove(sessionId);
            }
        }

        /// <summary>
        /// The workflow instance whose thread calls this, as the runtime hosting this service knows it.
        /// </summary>
        public WorkflowInstanceWwf GetCurrentWorkflowInstanceWwf()
        {
            // WorkflowEnvironment.WorkflowInstanceId identifies the workflow running on the
            // current thread, so this only works when called from within a workflow.
            return m_runtimeManager.GetWorkflowInstance(WorkflowEnvironment.WorkflowInstanceId);
        }

        public DbTool GetDbTool()
        {
            // Mirrors the choice in GetOpenDbConnection: a HANA server gets the HANA tool and
            // every other server type gets the SQL tool, both with invariant culture.
            if ( m_connectionStringObj.ServerType != SboServerType.HANA )
            {
                return new SqlTool( null, CultureInfo.InvariantCulture );
            }
            else
            {
                return new HanaTool( null, CultureInfo.InvariantCulture );
            }
        }

        public DataSet RunView(bool useUserNameOfConnectionString, string username, string password, DbQueryBuilder dbQueryBuilder)
        {
            // Same flow as the string-command RunView, but the query text comes from the query
            // builder.
            DelegateWithTordeniaDbConnection<DataSet> internalDelegate = delegate ( TordeniaDbConnection conn, object[] parameters )
            {
                ISboRecordset result = new TordeniaCommandProviderInternal(conn).RunQuery(dbQueryBuilder);
                return SboRecordsetHelper.ConvertRecordsetToDataSet(s_log, result);
            };

            bool useSboConnection = false;
            return InvokeMethodWithDbConnection(useSboConnection, useUserNameOfConnectionString, username, password, internalDelegate);
        }
    }
}
