using System;
using System.Reflection;
using System.Data;

using Fensanix.Foundation.Data.Sbo;
using System.Data.Common;
using Fensanix.Foundation.Wwf.Sbo.DataObjects;
using Fensanix.Foundation.Diagnostics;
using Fensanix.Foundation.Data.DbClient;
using Fensanix.Foundation.Workflows.Wwf;

namespace Fensanix.Foundation.Wwf.Sbo.LocalServices
{
    /// <summary>
    /// Delegate for work that needs the SBO connection type rather than the general connection.
    /// </summary>
    public delegate T DelegateWithSboConnection<T>( SboConnection conn, object[] parameters );
   
	/// <summary>
	/// Contract for workflow access to SBO. Methods taking username and password use the
	/// connection-string user when useUserNameOfConnectionString is true, otherwise the given user
	/// or, when the username is null, the current session's user.
	/// </summary>
	public interface ISboProviderService
	{
		/// <summary>
		/// Runs the command in a retried transaction on a plain database connection, never the SBO
		/// connection.
		/// </summary>
		DataSet RunView( bool useUserNameOfConnectionString, string username, string password, string command );

        /// <summary>
        /// Runs on the connection the caller gives. The credential arguments are not used and there
        /// is no transaction or retry.
        /// </summary>
        DataSet RunViewWithoutTransaction(bool useUserNameOfConnectionString, string username, string password, string command, TordeniaDbConnection conn);

		/// <summary>
		/// Creates a new provider of the given type, gives it the connection and invokes the
		/// method. Deadlocks and time-outs are retried like the other transactional calls.
		/// </summary>
		object InvokeMethodOnProvider( bool useUserNameOfConnectionString, bool useSboConnection, string username, string password, Type sboProviderType, MethodInfo method, object[] parameters );

        /// <summary>
        /// Runs the view.
        /// </summary>
        /// <param name="useUserNameOfConnectionString">if set to <c>true</c> [use user name of connection string].</param>
        /// <param name="username">The username.</param>
        /// <param name="password">The password.</param>
        /// <param name="dbQueryBuilder">The command.</param>
        DataSet RunView(bool useUserNameOfConnectionString, string username, string password, DbQueryBuilder dbQueryBuilder);

        /// <summary>
        /// Invokes the method with sbo connection.
        /// </summary>
        /// <param name="useUserNameOfConnectionString">If set to <c>true</c> [use user name of connection string].</param>
        /// <param name="username">The username.</param>
        /// <param name="password">The password.</param>
        /// <param name="methodDelegate">Delegate method.</param>
        /// <param name="parameters">The parameters.</param>
		[Obsolete( "Use <c>InvokeMethodWithDbConnection</c>( true, ... )" )]
		T InvokeMethodWithSboConnection<T>( bool useUserNameOfConnectionString, string username, string password, DelegateWithSboConnection<T> methodDelegate, params object[] parameters );

        /// <summary>
        /// Invokes the method with TORDENIA DB connection.
        /// </summary>
        /// <param name="useSboConnection"> <c>true</c> to use SBO connection, <c>false</c> otherwise.</param>
        /// <param name="useUserNameOfConnectionString">if set to <c>true</c> [use user name of connection string].</param>
        /// <param name="username">The username.</param>
        /// <param name="password">The password.</param>
        /// <param name="methodDelegate">Delegate method.</param>
        /// <param name="parameters">The parameters.</param>
		T InvokeMethodWithDbConnection<T>( bool useSboConnection, bool useUserNameOfConnectionString, string username, string password, DelegateWithTordeniaDbConnection<T> methodDelegate, params object[] parameters );
        /// <summary>
        /// Invokes the method with TORDENIA DB connection on the current thread.
        /// </summary>
        /// <param name="useSboConnection"> <c>true</c> to use SBO connection, <c>false</c> otherwise.</param>
        /// <param name="useUserNameOfConnectionString">if set to <c>true</c> [use user name of connection string].</param>
        /// <param name="username">The username.</param>
        /// <param name="password">The password.</param>
        /// <param name="methodDelegate">Delegate method.</param>
        /// <param name="parameters">The parameters.</param>
		T InvokeMethodWithDbConnectionOnThread<T>( bool useSboConnection, bool useUserNameOfConnectionString, string username, string password, DelegateWithTordeniaDbConnection<T> methodDelegate, params object[] parameters );

        /// <summary>
        /// Invokes the method with TORDENIA DB connection on the current thread without transaction.
        /// </summary>
        /// <param name="useSboConnection"> <c>true</c> to use SBO connection, <c>false</c> otherwise.</param>
        /// <param name="useUserNameOfConnectionString">if set to <c>true</c> [use user name of connection string].</param>
        /// <param name="username">The username.</param>
        /// <param name="password">The password.</param>
        /// <param name="methodDelegate">Delegate method.</param>
        /// <param name="parameters">The parameters.</param>
        T InvokeMethodWithDbConnectionOnThreadWithoutTransaction<T>(bool useSboConnection, bool useUserNameOfConnectionString, string username, string password, DelegateWithTordeniaDbConnection<T> methodDelegate, params object[] parameters);
        /// <summary>
        /// Invokes the method with TORDENIA DB connection without transaction.
        /// </summary>
        /// <param name="useSboConnection"> <c>true</c> to use SBO connection, <c>false</c> otherwise.</param>
        /// <param name="useUserNameOfConnectionString">if set to <c>true</c> [use user name of connection string].</param>
        /// <param name="username">The username.</param>
        /// <param name="password">The password.</param>
        /// <param name="methodDelegate">Delegate method.</param>
        /// <param name="parameters">The parameters.</param>
        T InvokeMethodWithDbConnectionWithoutTransaction<T>( bool useSboConnection, bool useUserNameOfConnectionString, string username, string password, DelegateWithTordeniaDbConnection<T> methodDelegate, params object[] parameters );

        /// <summary>
        /// Invokes the method with TORDENIA DB connection.
        /// </summary>
        /// <param name="useUserNameOfConnectionString">if set to <c>true</c> [use user name of connection string].</param>
        /// <param name="username">The username.</param>
        /// <param name="password">The password.</param>
        /// <param name="methodDelegate">Delegate method.</param>
        /// <param name="parameters">The parameters.</param>
        T InvokeMethodWithDbConnection<T>( bool useUserNameOfConnectionString, string username, string password, DelegateWithSboConnection<T> methodDelegate, params object[] parameters );

        /// <summary>
        /// Logs on to SBO.
        /// </summary>
        /// <param name="userName">Name of the user.</param>
        /// <param name="password">The password.</param>
        /// <returns>
        /// Fensanix error or <c>null</c>
        /// </returns>
        FensanixError LogOn(string userName, string password);
        /// <summary>
        /// Logs on to SBO with session id.
        /// </summary>
        /// <param name="sessionId">Session id.</param>
        /// <param name="userName">Name of the user.</param>
        /// <param name="password">The password.</param>
        /// <returns>
        /// Fensanix error or <c>null</c>
        /// </returns>
        FensanixError LogOnWithSessionId(string sessionId, string userName, string password);

        /// <summary>
        /// Logs off the first stored session, or the empty-Guid session when none exists.
        /// </summary>
        void LogOff();
        void LogOffWithSessionId(string sessionId);

        /// <summary>
        /// Throws when the current session has no logged-on user, instead of returning null.
        /// </summary>
        SboUserInfo GetCurrentUser();
        SboUserInfo GetCurrentUserWithSessionId(string sessionId);

        /// <summary>
        /// Returns a tool matching the server type of the connection string.
        /// </summary>
        Foundation.Data.DbClient.DbTool GetDbTool();

        /// <summary>
        /// Returns the workflow instance the calling activity runs in.
        /// </summary>
        WorkflowInstanceWwf GetCurrentWorkflowInstanceWwf();

    }
}
