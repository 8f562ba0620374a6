using System;
using System.ComponentModel;
using System.Data.Common;
using System.Data.SqlClient;
using System.Reflection;
using System.Threading;
using System.Transactions;

using Fensanix.Foundation.Common.Resources;
using Fensanix.Foundation.Data.DbClient;
using Fensanix.Foundation.Data.HanaClient;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Foundation.Data.Sbo.Utilities;
using Fensanix.Foundation.Data.Sbo.Validators;
using Fensanix.Foundation.Data.SqlClient;
using Fensanix.Foundation.Diagnostics;
using Fensanix.Foundation.Utilities;
using Fensanix.Foundation.Utilities.Validators;
using Fensanix.Foundation.Validation;
using Fensanix.Foundation.Validation.Validators;
using System.Configuration;

namespace Fensanix.Foundation.Data.Sbo
{
	/// <summary>
	/// SBO overrides for ADO.NET connections.
	/// </summary>
	[DesignerCategory("Code")]
	public abstract class TordeniaDbConnection : DbConnection
	{		
		[System.Diagnostics.DebuggerStepThrough]
		public static TransactionScope GetNewTransactionScope()
		{
			return GetNewTransactionScope(TransactionScopeOption.Required);
		}

		[System.Diagnostics.DebuggerStepThrough]
		protected static TransactionScope GetNewTransactionScope(TransactionScopeOption scopeOption)
		{
			// Options are cached statically and rebuilt only when the configuration version
			// changes, so a value set through SetCommandTimeout lasts until the next configuration
			// change.
			if (!s_transactionOptions.HasValue || s_configMgrVersion != ConfigMgr.GI.Version)
			{
				// There is no cached transaction option or the config data has been set in the meantime.

				s_configMgrVersion = ConfigMgr.GI.Version;
				
				string isolation = ConfigMgr.GI.GetAppSetting(Definitions.CONFIG_KEY_TRANSACTION_ISOLATION);
				string timeout = ConfigMgr.GI.GetAppSetting(Definitions.CONFIG_KEY_TRANSACTION_TIMEOUT);
				
				s_log.DebugFormat("Transaction isolation {0}, time-out {1}", isolation, timeout);

				TransactionOptions transOptions = new TransactionOptions();

				// Set isolation level. If none set, use default based on isolation setting.
				if (!string.IsNullOrEmpty(isolation))
				{
					// Enum.Parse is case-sensitive here and throws on an unknown name, so a bad
					// TransactionIsolation setting fails every new scope instead of falling back.
					transOptions.IsolationLevel = (System.Transactions.IsolationLevel)Enum.Parse(typeof(System.Transactions.IsolationLevel), isolation);
				}
				else
				{
					transOptions.IsolationLevel = System.Transactions.IsolationLevel.ReadCommitted;
				}
				
				// Set timeout
				if (!string.IsNullOrEmpty(timeout))
				{
					// TimeSpan.Parse takes the "hh:mm:ss" form, so "00:02:00" means two minutes; a
					// bare "120" would mean 120 days.
					transOptions.Timeout = TimeSpan.Parse(timeout);
				}
				else
				{
					// sets timeout based on machine.config, this is potentially slow as it would perform
					// three file accesses
					System.Transactions.Configuration.TransactionsSectionGroup transSectionGroup = null;
					try 
					{
						// If the configuration cannot be read, the error is logged and the
						// one-minute default below is used instead.
						transSectionGroup = System.Transactions.Configuration.TransactionsSectionGroup.GetSectionGroup(ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.None));
					}
					catch(Exception ex)
					{
						s_log.Error("Error occured while opening exe configuration", ex);
					}

					if (transSectionGroup != null)
					{
						transOptions.Timeout = transSectionGroup.DefaultSettings.Timeout;
					}
					else
					{
						// use the default fensanix timeout, if machine.config does not contain another setting
						transOptions.Timeout = new TimeSpan(0, 1, 0);
					}
				}

				s_transactionOptions = transOptions;
			}

			return new TransactionScope(scopeOption, s_transactionOptions.Value);
		}

		/// <summary>
		/// Opens the database connection with the provided credentials.
        /// </summary>
        /// <param name="userName">The user name used for authentication</param>
        /// <param name="password">The password used for authentication</param>
        public void Open(string userName, string password)
        {
            // The credentials are written into the connection string object before Open so that
            // Open builds its connection from them.
            m_connectionStringObj.UserName = userName;
            m_connectionStringObj.Password = password;
            Open();
        }
		/// <summary>
		/// Enlists the current connection to a transaction
		/// </summary>
		/// <param name="transaction">the transaction that the connection is to be enlisted onto</param>
        public sealed override void EnlistTransaction(Transaction transaction)
        {
			// Enlisting twice in the same transaction would subscribe the completion handler twice
			// and take two references, so the same transaction is ignored.
			if (AmbientTransaction == transaction)
			{
				return;
			}

			if (transaction == null)
			{
				if (AmbientTransaction != null)
				{
					if (AmbientTransaction.TransactionInformation.Status == TransactionStatus.Active)
					{
						throw new InvalidOperationException("Connection currently has transaction enlisted. Finish current transaction and retry.");
					}
				}
			}
			else
			{
				if (AmbientTransaction != null)
				{
					throw new FensanixException(FensanixErrors.ConnectionAlreadyEnlistedToOtherTransaction(s_log, transaction.TransactionInformation.LocalIdentifier, AmbientTransaction.TransactionInformation.LocalIdentifier));
				}
			}

			// The derived hook runs before AmbientTransaction is changed, so if it throws the
			// connection keeps its previous enlistment and reference count.
			DoEnlistTransaction(transaction);
			this.AmbientTransaction = transaction;

			// Enlisting takes a reference so the connection stays open until the transaction
			// completes even if the caller disposes it first; delisting with null gives that
			// reference back.
			if (AmbientTransaction != null)
			{
				m_tranThread = Thread.CurrentThread;
				AmbientTransaction.TransactionCompleted += new TransactionCompletedEventHandler(AmbientTransaction_TransactionCompleted);
				AddRef();
			}
			else
			{
				m_tranThread = null;
				Release();
			}
        }
		/// <summary>
		/// Override this method to implement additionally to the EnlistTransaction() method.
		/// Caller checks if this object is already enlisted to the same transaction, so this method will
		/// not be called in that case. 
		/// If connection is already enlisted to a different transaction this method will not be called also,
		/// instead an exception is thrown.
		/// If null is given as transaction, and the connection is not enlisted to any transaction this
		/// method will not be called.
		/// If null is given as transaction and the connection has an unfinished ambient transaction an
		/// exception is thrown and this method is  not called, so check must be in this method implementation. 
		/// </summary>
		/// <param name="transaction">Transaction to be enlisted or null to delist from transaction</param>
		protected virtual void DoEnlistTransaction(Transaction transaction)
		{
		}


		#region DbConnection abstract implementations

		/// <summary>
		/// Releases all resources used by the Connection. If overriding this method make sure to call
		/// base class's Dispose() because of reference counting to call Close() when connection is not to be used anymore.
		/// </summary>
		/// <param name="disposing">true if called by Dispose(), false if called by finalizer</param>
		protected override void Dispose(bool disposing)
		{
			// Release runs only on an explicit Dispose; the finalizer path must not touch the
			// count or close the connection, and base.Dispose runs even if Close throws.
			try
			{
				if (disposing)
				{
					Release();
				}
			}
			finally
			{
				base.Dispose(disposing);
			}
		}


		#region DbCommand creation methods

		/// <summary>
		/// Obtains the command timeout from the ConfigMgr or uses the default if the key is missing
		/// or is invalid.
		/// </summary>
		protected static int GetCommandTimeOut()
		{
			string sCommandTimeOut = ConfigMgr.GI.GetAppSetting(Definitions.CONFIG_KEY_COMMAND_TIMEOUT);
			int iCommandTimeOut;
			// A value that is not an integer falls back to the default of 30 seconds instead of
			// throwing.
			if (!string.IsNullOrEmpty(sCommandTimeOut) && int.TryParse(sCommandTimeOut, out iCommandTimeOut))
			{
				return iCommandTimeOut;
			}
			else
			{
				// default, if no value in config file or the value cannot be parsed.
				return Definitions.DEFAULT_COMMAND_TIMEOUT;
			}
		}


		#endregion DbCommand creation methods

		#endregion DbConnection abstract implementations

        #region Transaction handling

		/// <summary>
		/// Sets the maximum amount of time a transaction can be active.
		/// WARNING! This timeout is really only good for finding the
		/// place of the timeout problem. Can instantly complete
		/// operations that would still complete in few seconds or a few
		/// minutes if let to run in their transaction scopes.
		/// 
		/// NOT FOR REGULAR CODE USE!
		/// </summary>
		public void SetCommandTimeout(TimeSpan timeout)
		{
			// Only the cached options can be changed, so at least one scope must have been created
			// first.
			if(!s_transactionOptions.HasValue)
			{
				throw new Exception("Cannot set transaction timeout because transactionOptions has no value.");
			}

			TransactionOptions transOptions = s_transactionOptions.Value;
            transOptions.Timeout = timeout;
			s_transactionOptions = transOptions;
        }

		/// <summary>
		/// Increases the connection reference count.
		/// </summary>
		/// <returns>Reference count after adding one.</returns>
		internal int AddRef()
		{
			return Interlocked.Increment(ref m_RefCount);
		}

		/// <summary>
		/// Decreases the connection reference count. Connection will be closed if returned value is zero.
		/// </summary>
		/// <returns>Reference count after decreasing one.</returns>
		internal int Release()
		{
			// Interlocked keeps the count right when the completion handler releases on another
			// thread at the same moment as the owner.
			int count = Interlocked.Decrement(ref m_RefCount);

			if (count == 0)
			{
				Close();
			}
			return count;
		}


		#endregion Transaction handling

		#region Private fields and properties

		private SboConnectionString m_connectionStringObj;
		private string m_databaseUserName;
		private string m_hostName;
		private DbTool m_dbTool;

		private DbTransaction m_localTransaction;

		private static TransactionOptions? s_transactionOptions = null;
		private static int s_configMgrVersion = 0;
		private Thread m_tranThread;

		private static readonly int s_numberOfRetriesDeadlock = GetNumberOfRetriesDeadlock();
		private static readonly ILog s_log = LogProvider.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

		private static class Definitions
		{
			public const string CONFIG_KEY_NUMBER_OF_RETRIES_DEADLOCK = "NumberOfRetriesDeadlock";
			public const int    DEFAULT_NUMBER_OF_RETRIES_DEADLOCK = 3;
			public const string CONFIG_KEY_COMMAND_TIMEOUT = "CommandTimeout";
			public const int	DEFAULT_COMMAND_TIMEOUT = 30;
			public const string CONFIG_KEY_TRANSACTION_ISOLATION = "TransactionIsolation";
			public const string CONFIG_KEY_TRANSACTION_TIMEOUT = "TransactionTimeout";
		}


		#endregion

		/// <summary>
		/// Gets the connection string builder object associated with the connection.
		/// </summary>
		public SboConnectionString ConnectionStringObject
		{
			get
			{
				return m_connectionStringObj;
			}
			protected internal set
			{
				m_connectionStringObj = value;
			}
		}

		/// <summary>
		/// Gets the connection string associated with the connection.
		/// </summary>
		public override string ConnectionString
		{
			get
			{
				return Convert.ToString(m_connectionStringObj);
			}
			set
			{
				m_connectionStringObj = SboConnectionString.ParseStringToObject(value, true);
			}
		}

		/// <summary>
		/// Gets the Culture Info object of DB connection
		/// </summary>
		public System.Globalization.CultureInfo DbCultureInfo
		{
			get
			{
				return m_connectionStringObj?.DbCultureInfo;
			}
		}

		/// <summary>
		/// Gets the associated database tool
		/// </summary>
		public virtual DbTool DbTool
		{
			get
			{
				if (m_dbTool == null)
				{
					// The tool is created lazily once and kept; changing the connection string
					// later does not replace it.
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
							throw new InvalidOperationException(string.Format("Cannot create a DbTool for ServerType {0}", m_connectionStringObj.ServerType));
					}
				}
				return m_dbTool;
			}
		}

        /// <summary>
        /// Gets the type of the connection.
        /// </summary>
		public abstract TordeniaDbConnectionType ConnectionType
		{
			get;
		}

		public abstract bool ReturnsNullValues
		{
			get;
		}

        /// <summary>
		/// Gets the ambient transaction
		/// </summary>
		public Transaction AmbientTransaction
		{
			get;
			private set;
		}

		/// <summary>
        /// Gets or sets the local transaction
        /// </summary>
		public DbTransaction LocalTransaction
		{
			get
			{
				return m_localTransaction;
			}
			set
			{
				// A reference is taken only when a transaction is first set and given back only
				// when it is cleared; replacing one non-null transaction with another leaves the
				// count unchanged.
				if (value != null && m_localTransaction == null)
				{
					AddRef();
				}
				else if (value == null && m_localTransaction != null)
				{
					Release();
				}
				m_localTransaction = value;
			}
		}

		/// <summary>
        /// Gets or sets the database user name
        /// </summary>
		public string DatabaseUserName
		{
			get
			{
				// Reading the user or host needs a query, so a connection that is not open returns
				// null instead of opening itself.
				if (State != System.Data.ConnectionState.Open)
				{
					return null;
				}

				GetDatabaseInformationAboutTheConnection();

				return m_databaseUserName;
			}
			protected set
			{
				m_databaseUserName = value;
			}
		}

		/// <summary>
        /// Gets or sets the host name
        /// </summary>
		public string HostName
		{
			get
			{
				if (State != System.Data.ConnectionState.Open)
				{
					return null;
				}

				GetDatabaseInformationAboutTheConnection();

				return m_hostName;
			}
			protected set
			{
				m_hostName = value;
			}
		}

		public abstract int InternalKeySboUser
		{
			get;
		}

		public abstract bool InTransaction
		{
			get;
		}

		/// <summary>
		/// The count starts at one so the owner's own Dispose accounts for the first reference;
		/// each enlistment and local transaction adds one, and Close runs only when the last holder
		/// releases, reaching zero.
		/// </summary>
		protected int m_RefCount = 1;


		#region Create retryable commands

		/// <summary>
		/// Gets the number of retries before a timeout from the ConfigMgr.
		/// If no number is found then it gets a default value
		/// </summary>
		/// <returns>Number of retries</returns>
		private static int GetNumberOfRetriesDeadlock()
		{
			var numberOfRetriesSetting = ConfigMgr.GI.GetAppSetting(Definitions.CONFIG_KEY_NUMBER_OF_RETRIES_DEADLOCK);

			int numberOfRetriesResult;

			// Read once when the type initialises, so a later change to the setting has no effect
			// until the process restarts.
			if (!string.IsNullOrEmpty(numberOfRetriesSetting) && int.TryParse(numberOfRetriesSetting, out numberOfRetriesResult))
			{
				return numberOfRetriesResult;
			}

			return Definitions.DEFAULT_NUMBER_OF_RETRIES_DEADLOCK;
		}

		public T InvokeMethodInTransactionWithRetries<T>(DelegateWithTordeniaDbConnection<T> methodDelegate, params object[] parameters)
		{
			// The retry loop creates its own Required scope; inside an outer transaction a retry
			// would reuse the doomed outer transaction, so that case is refused.
			if(Transaction.Current != null)
			{
				throw new FensanixException(FensanixErrors.ConnectionAlreadyEnlistedToOtherTransaction(s_log, Transaction.Current.TransactionInformation.LocalIdentifier, Transaction.Current.TransactionInformation.DistributedIdentifier.ToString()));
			}

			// The loop runs s_numberOfRetriesDeadlock + 1 times: with the default of 3 there is
			// one first attempt and up to three retries.
			for (int i = 0; i <= s_numberOfRetriesDeadlock; i++)
			{
				try
				{
					// A fresh scope on each attempt matters because a failed attempt leaves its
					// transaction aborted and unusable.
					using (TransactionScope tranScope = GetNewTransactionScope())
					{
						if (System.Transactions.Transaction.Current != null)
						{
							this.EnlistTransaction(System.Transactions.Transaction.Current);
						}

						T result = methodDelegate.Invoke(this, parameters);

						tranScope.Complete();

						return result;
					}
				}
				catch (Exception ex)
				{
					s_log.Error("", ex);

					bool shouldRetry = false;

					// The whole inner-exception chain is checked, since the provider error is
					// often wrapped by higher layers; a match at any level makes the work
					// retryable.
					for (Exception currentEx = ex; currentEx != null; currentEx = currentEx.InnerException)
					{
						if (currentEx.Message.ToLower().Contains("deadlock"))
						{
							shouldRetry = true;
						}
						else if(currentEx.Message.ToLower().Contains("timeout"))
						{
							shouldRetry = true;
						}
						else if (currentEx.Message.ToLower().Contains("'-2038'"))
						{
							shouldRetry = true;
						}
						else if (currentEx.Message.ToLower().Contains("current transaction cannot be committed"))
						{
							shouldRetry = true;
						}
						else if (currentEx.Message.ToLower().Contains("uncommittable transaction"))
						{
							shouldRetry = true;
						}
						// Number checks cover SQL Server errors whose message text may not contain
						// the keywords above.
						if (currentEx is SqlException)
						{
							SqlException sqlEx = (SqlException)currentEx;
							switch (sqlEx.Number)
							{
								case 1205:
								case 3930:
								case 3998:
									shouldRetry = true;
									break;
								default:
									s_log.ErrorFormat("SqlException has occured. Number={0} Message={1}", sqlEx.Number, sqlEx.Message);
									break;
							}
						}
						else if (currentEx is FensanixException)
						{
							FensanixException tordeniaEx = (FensanixException)currentEx;
							if (tordeniaEx.Error != null && tordeniaEx.Error.ErrorCode == 41102)
							{
								shouldRetry = true;
							}
						}
					}
					
					if(!shouldRetry)
					{
						throw;
					}

					// On the last attempt the original exception is rethrown with its stack, not
					// wrapped.
					if (i >= s_numberOfRetriesDeadlock)
					{
						s_log.ErrorFormat("The maximum number of retries '{0}' is reached. You can change the maximum number of retries by setting the application configuration key '{1}'. The default is '{2}'", i, Definitions.CONFIG_KEY_NUMBER_OF_RETRIES_DEADLOCK, Definitions.DEFAULT_NUMBER_OF_RETRIES_DEADLOCK);
						throw;
					}

					s_log.WarnFormat("We had a deadlock so we try to execute the transaction again. This is retry '{0}'.", i);
				}
			}

			// Every pass either returns or throws, so this line is reached only if the loop bounds
			// no longer match the check above.
			throw new Exception("If this error is thrown then there is a bug in the software :)");
		}

		#endregion Create retryable commands

		#region Private methods

		/// <summary>
		/// Runs on whatever thread completes the transaction, which can be a timer thread when the
		/// transaction times out; it clears the ambient transaction and gives back the reference
		/// taken in EnlistTransaction.
		/// </summary>
		private void AmbientTransaction_TransactionCompleted(object sender, TransactionEventArgs e)
		{
			if(!ReferenceEquals(Thread.CurrentThread, m_tranThread))
			{
				s_log.Warn("TransactionCompleted has been called from a different thread, a transaction time-out could have occurred.");
			}			
			m_tranThread = null;
			AmbientTransaction = null;
			Release();
		}

		private void GetDatabaseInformationAboutTheConnection()
		{
			// The query runs once per connection; later reads return the cached values until one
			// of them is still null.
			if (m_databaseUserName == null || m_hostName == null)
			{
				// Get user name from the database, with the query of the server type
				string query = m_connectionStringObj.ServerType == SboServerType.HANA
					? "SELECT CURRENT_USER, CLIENT_HOST FROM M_CONNECTIONS WHERE CONNECTION_ID = CURRENT_CONNECTION"
					: "SELECT system_user, HOST_NAME()";
				using (ISboRecordset dataTable = SboRecordsetHelper.RunQuery(s_log, query, this))
				{
					if (dataTable.RecordCount > 0)
					{
						m_databaseUserName = dataTable.GetTypedValue<string>(0);
						m_hostName = dataTable.GetTypedValue<string>(1);

						s_log.InfoFormat("This connection is connected using the user name '{0}' and from the host '{1}'", m_databaseUserName, m_hostName);
					}
					else
					{
						s_log.WarnFormat("Getting database user name but getting nothing back from the database!");
					}
				}
			}
		}


		#endregion

        #region Execute Statement

		/// <summary>
		/// Creates DbCommand instance and sets its query
		/// </summary>
		public DbCommand CreateCommand(string query)
		{
			DbCommand dbCommand = CreateDbCommand();
			dbCommand.CommandText = query;
			return dbCommand;
		}
		#endregion


		#region Reference Manager

		public TordeniaDbConnection SecondaryConnection
		{
			get;
			private set;
		}

		public void SetSecondaryConnection(TordeniaDbConnection connection)
		{
			this.SecondaryConnection = connection;
		}

		#endregion




		public ISboRecordset RunQuery(ILog log, DbQueryBuilder dbQueryBuilder)
		{
			return SboRecordsetHelper.RunQuery(log, dbQueryBuilder, this);
		}
	}
}
