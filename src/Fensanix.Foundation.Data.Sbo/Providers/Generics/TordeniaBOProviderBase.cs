using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;
using System.Data.Common;
using System.Globalization;
using System.Reflection;
using System.Transactions;
using Fensanix.Foundation;
using Fensanix.Foundation.Collections;
using Fensanix.Foundation.Convertors;
using Fensanix.Foundation.Data;
using Fensanix.Foundation.Data.DbClient;
using Fensanix.Foundation.Data.Sbo.Attributes;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions;
using Fensanix.Foundation.Data.Sbo.Utilities;
using Fensanix.Foundation.Diagnostics;
using Fensanix.Foundation.Reflection;
using Fensanix.Foundation.Utilities;

namespace Fensanix.Foundation.Data.Sbo.Providers.Generics
{
	/// <summary>
	/// Provider Base class used for generic CRUD operations
	/// </summary>
	/// <typeparam name="T">Business object type that the tye provider is used for.</typeparam>
	public abstract class TordeniaBOProviderBase<T> : SboBOProvider<T> where T : TordeniaBusinessObject, new()
	{
		/// <summary>
		/// Static instance deciding where to write the logs.
		/// </summary>
		private static readonly ILog s_log = LogProvider.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

		protected TordeniaBOProviderBase() { }

		protected TordeniaBOProviderBase(TordeniaDbConnection conn) : base(conn) { }

		#region DELEGATES

		/// <summary>
		/// Delegate used for running trough all lines of a producmex business object.
		/// </summary>
		protected delegate void TordeniaBusinessObjectLinesHandler(SboBusinessObject bo, IList lines, bool updateLock, string orderBy);

		#endregion

		#region ABSTRACT METHODS

		/// <summary>
		/// Inserts a record in the database.
		/// </summary>
		/// <param name="bo">The BO soon to end up in the database.</param>
		/// <returns>If the BO has an identity field this value is returned with it's new primary key value. Otherwise <code>null</code></returns>
		protected abstract int? InsertRecordInDatabase(SboBusinessObject bo);

		/// <summary>
		/// Deletes a BO from the database.
		/// </summary>
		/// <param name="bo">The BO that is to be deleted.</param>
		protected abstract void DeleteRecordInDatabase(SboBusinessObject bo);

		/// <summary>
		/// Updates a BO to the database.
		/// </summary>
		/// <param name="bo">The BO that is to be updated.</param>
		protected abstract void UpdateRecordInDatabase(SboBusinessObject bo);

		/// <summary>
		/// Gets the BO header from the database.
		/// </summary>
		/// <param name="searchBo">The BO template used for selecting the data from the database.</param>
		/// <param name="updateLock">True/false indicating if the data must be locked.</param>
		/// <returns>Returns the BO found in the database.</returns>
		protected abstract T GetBOHeaderFromDatabase(T searchBo, bool updateLock);

		/// <summary>
		/// Retrieves a collection of BO's from the database using a where clause.
		/// </summary>
		/// <param name="boType">The BO to be retrieved.</param>
		/// <param name="whereClause">The where clause to be used.</param>
		/// <param name="orderByClause">The order by clause to be used.</param>
		/// <param name="updateLock">Defines if the records should be locked for update.</param>
		/// <param name="coll">A list reference to which the BO's will be added to.</param>
		protected abstract void GetBOsByWhereClause(Type boType, string whereClause, string orderByClause, bool updateLock, IList coll);

		/// <summary>
		/// Gets the provider used for running queries.
		/// </summary>
		/// <returns>The command provider.</returns>
		protected abstract TordeniaCommandProviderBase GetViewProvider();

		/// <summary>
		/// Runs the transaction notification for an object.
		/// </summary>
		/// <param name="objectType">The object type.</param>
		/// <param name="transactionType">The transaction type code.</param>
		/// <param name="numberOfPrimaryKeyColumns">The number of primary key columns.</param>
		/// <param name="primaryKeyColumnNames">The primary key column names.</param>
		/// <param name="primaryKeyColumnValues">The primary key column values.</param>
		/// <returns>The results of the transaction notification.</returns>
		protected abstract DataSet RunTransactionNotification(string objectType, string transactionType, int numberOfPrimaryKeyColumns, string primaryKeyColumnNames, string primaryKeyColumnValues);

		#endregion

		#region ADD

		/// <summary>
		/// Adds a FENSANIX BO to the database.
		/// </summary>
		/// <param name="bo">The FENSANIX BO that is to beadded.</param>
		public override string AddBO(T bo)
		{
			s_log.Debug("Adding Fensanix Business Object");

			Validate.IsNotNull(bo, "TordeniaBusinessObject");

			// --------------------------------------------------------------------------------
			// check if we are in a transaction
			// --------------------------------------------------------------------------------
			if (!this.Connection.InTransaction)
			{
				throw new FensanixException(FensanixErrors.TransactionMustBeStarted(s_log));
			}

			// --------------------------------------------------------------------------------
			// Add the BO and all it's lines and active children within a transaction
			// --------------------------------------------------------------------------------
			using (TransactionScope scope = TordeniaDbConnection.GetNewTransactionScope())
			{
				// --------------------------------------------------------------------------------
				// Validation
				// --------------------------------------------------------------------------------
				Collection<FensanixError> errors = this.IsNewBOValid(bo);
				if (errors.HasErrors())
				{
					throw new FensanixException(FensanixErrors.ErrorAddingBO(s_log, typeof(T).ToString(), Convert.ToString(GetPrimaryKeyValue(bo), CultureInfo.InvariantCulture), errors));
				}

				if (s_log.IsDebugEnabled)
					s_log.Debug("Adding TordeniaBusinessObject");

				TordeniaHistoryProvider historyProvider = new TordeniaHistoryProvider(this.Connection);
				// Decided before the insert, on the BO as the caller passed it.
				bool recordHistory = historyProvider.DoesHistoryNeedToBeRecorded(bo, TordeniaOperationType.Add);

				string key = AddBusinessObject(bo);

				// Lines are added after the header so the header's primary key, including an
				// identity value, is known when each line's parent link is set.
				this.AddAllLines(bo);

				// History BOs are never logged themselves, which keeps writing history from
				// recording history of itself.
				if (!(bo is TordeniaHistory) && recordHistory)
				{
					// get the BO again from the database to have the correct keys stored in the log !!!!!
					T updatedBo = this.GetBO(key);
					historyProvider.AddHistory_Add(updatedBo);
				}

				scope.Complete();

				return key;
			}

		}

		#endregion

		#region DELETE

		/// <summary>
		/// Deletes a business object.
		/// </summary>
		/// <param name="bo">The business object to be deleted</param>
		/// <remarks>All lines will also be deleted.</remarks>
		public override void DeleteBO(T bo)
		{
			s_log.Debug("Deleting Fensanix Business Object");

			Validate.IsNotNull(bo, "TordeniaBusinessObject");

			// --------------------------------------------------------------------------------
			// check if we are in a transaction
			// --------------------------------------------------------------------------------
			if (!this.Connection.InTransaction)
			{
				throw new FensanixException(FensanixErrors.TransactionMustBeStarted(s_log));
			}

			// --------------------------------------------------------------------------------
			// Delete the BO and all it's lines within a transaction
			// --------------------------------------------------------------------------------
			using (TransactionScope scope = TordeniaDbConnection.GetNewTransactionScope())
			{
				// --------------------------------------------------------------------------------
				// Validation
				// --------------------------------------------------------------------------------
				Collection<FensanixError> errors = this.IsDeleteBOValid(bo);
				if (errors.HasErrors())
				{
					throw new FensanixException(FensanixErrors.ErrorDeletingBO(s_log, typeof(T).ToString(), Convert.ToString(GetPrimaryKeyValue(bo), CultureInfo.InvariantCulture), errors));
				}

				if (s_log.IsDebugEnabled)
					s_log.DebugFormat("Deleting TordeniaBusinessObject with key '{0}'", GetPrimaryKeyValue(bo));

				// --------------------------------------------------------------------------------
				// History
				// --------------------------------------------------------------------------------
				string key = new SystemObjectConvertor().ConvertObjectToString(GetPrimaryKeyValue(bo));

				TordeniaHistoryProvider historyProvider = new TordeniaHistoryProvider(this.Connection);
				bool recordHistory = historyProvider.DoesHistoryNeedToBeRecorded(bo, TordeniaOperationType.Delete);

				// The original is captured before deleting, since afterwards it can no longer be
				// read for the history entry.
				T originalBo = null;
				if (recordHistory)
				{
					originalBo = GetBO(key);
				}

				// --------------------------------------------------------------------------------
				// Delete
				// --------------------------------------------------------------------------------
				this.DeleteAllLines(bo);

				this.DeleteRecordInDatabase(bo);

				// --------------------------------------------------------------------------------
				// History
				// --------------------------------------------------------------------------------
				if (!(bo is TordeniaHistory) && recordHistory)
				{
					historyProvider.AddHistory_Delete(originalBo);
				}

				// --------------------------------------------------------------------------------
				// Done with everything
				// --------------------------------------------------------------------------------
				scope.Complete();
			}
		}

		#endregion

		#region GET

		#region ARCHIVED

		/// <summary>
		/// Gets the archived BO and all it's lines from the database using a key.
		/// </summary>
		/// <param name="key">The key to be used for selecting the data.</param>
		/// <returns>Returns the BO found in the database.</returns>
		public T GetArchivedBO(string key)
		{
			T bo = GetArchivedBOHeader(key);
			if (bo != null)
			{
				GetArchivedBOLines(bo);
			}

			return bo;
		}

		private T GetArchivedBOHeader(string key)
		{
			return TordeniaInternalBusinessObjectHelper.GetArchivedBOByKey<T>(s_log, this.Connection, key);
		}

		private void GetArchivedBOLines(SboBusinessObject bo)
		{
			RunThroughAllLines(bo, GetArchivedLines, false);
		}

		#endregion

		/// <summary>
		/// Gets the BO and all it's lines from the database using a key.
		/// </summary>
		/// <param name="key">The key to be used for selecting the data.</param>
		/// <param name="updateLock">True/false value indicating if the data is to be locked while selecting it.</param>
		/// <returns>A BO of the type defined.</returns>
		public virtual T GetBO(string key, bool updateLock)
		{
			s_log.DebugFormat("Getting BO of a data object with key '{0}'", key);

			T bo = new T();

			// --------------------------------------------------------------------------------
			// Set the primary key on the new record template BO
			// --------------------------------------------------------------------------------
			SetPrimaryKeyOnBO(key, bo);

			// --------------------------------------------------------------------------------
			// Get the BO from the database.
			// --------------------------------------------------------------------------------
			T resultBo = this.GetBOHeaderFromDatabase(bo, updateLock);

			// --------------------------------------------------------------------------------
			// Only if the header could be read get the records and then the lines.
			// --------------------------------------------------------------------------------
			if (resultBo != null)
			{
				GetAllLines(resultBo, updateLock);
			}

			return resultBo;
		}

		/// <summary>
		/// Gets the first BO and all it's lines found in the database.
		/// </summary>
		/// <returns>The first BO found.</returns>
		public sealed override T GetFirstBO()
		{
			return GetFirstBO(false);
		}

		/// <summary>
		/// Gets the first BO and all it's lines found in the database.
		/// </summary>
		/// <param name="updateLock">A flag defining if the returned BO should be locked from editing for the duration of the database transaction.</param>
		/// <returns>The first BO found.</returns>
		protected T GetFirstBO(bool updateLock)
		{
			string key = GetFirstBOKey(updateLock);
			// An empty or null key means no record exists, and default(T), which is null, is
			// returned.
			if (!string.IsNullOrEmpty(key))
			{
				return GetBO(key, updateLock);
			}
			return default(T);
		}

		/// <summary>
		/// Gets the BO and all it's lines from the database using a key.
		/// </summary>
		/// <param name="key">The key to be used for selecting the data.</param>
		/// <returns>Returns the BO found in the database.</returns>
		public sealed override T GetBO(string key)
		{
			return GetBO(key, false);
		}

		/// <summary>
		/// Gets a new blank BO.
		/// </summary>
		/// <returns>Returns the new blank BO.</returns>
		public override T GetNewBO()
		{
			return new T();
		}

		#endregion

		#region IS VALID

		/// <summary>
		/// Checks the if an existing BO is valid, including concurrency check for updates.
		/// </summary>
		/// <param name="bo">The BO to be checked.</param>
		/// <returns>A collection with all the errors found.</returns>
		public override Collection<FensanixError> IsBOValid(T bo)
		{
			Validate.IsNotNull(bo, "TordeniaBusinessObject");

			// Concurrency is checked after the base validation and throws instead of adding to the
			// returned errors, so a changed BO aborts the update at once.
			Collection<FensanixError> errors = base.IsBOValid(bo);

			// --------------------------------------------------------------------------------
			// Check concurrency
			// --------------------------------------------------------------------------------
			if (CheckIfBoChanged(bo))
			{
				throw new FensanixException(FensanixErrors.BusinessObjectChangedByOtherUser(s_log, typeof(T).ToString(), Convert.ToString(GetPrimaryKeyValue(bo), CultureInfo.InvariantCulture)));
			}

			return errors;
		}

		#endregion

		#region UPDATE

		/// <summary>
		/// Set only while UpdateBO(bo, false) runs.
		/// </summary>
		private bool m_onlyLogValidationErrors;

		/// <summary>
		/// Updates an existing BO, header and lines. With throwExceptionIfValidationErrorExists false
		/// the validation errors are only logged and the update goes on.
		/// </summary>
		public void UpdateBO(T bo, bool throwExceptionIfValidationErrorExists)
		{
			m_onlyLogValidationErrors = !throwExceptionIfValidationErrorExists;
			try
			{
				this.UpdateBO(bo, false, false);
			}
			finally
			{
				m_onlyLogValidationErrors = false;
			}
		}

		/// <summary>
		/// Updates an existing BO.
		/// </summary>
		/// <param name="bo">The BO to be updated.</param>
		/// <param name="onlyUpdateHeader">If all lines should be updated.</param>
		/// <param name="baseDocumentIsClosing">If the base document of this BO is closing.</param>
		public override void UpdateBO(T bo, bool onlyUpdateHeader, bool baseDocumentIsClosing)
		{
			s_log.Debug("Updating BO of a Fensanix business object");

			Validate.IsNotNull(bo, "TordeniaBusinessObject");

			// --------------------------------------------------------------------------------
			// check if we are in a transaction
			// --------------------------------------------------------------------------------
			if (!this.Connection.InTransaction)
			{
				throw new FensanixException(FensanixErrors.TransactionMustBeStarted(s_log));
			}

			// --------------------------------------------------------------------------------
			// Update the BO and all it's lines within a transaction
			// --------------------------------------------------------------------------------
			using (TransactionScope scope = TordeniaDbConnection.GetNewTransactionScope())
			{
				// --------------------------------------------------------------------------------
				// Validation
				// --------------------------------------------------------------------------------
				Collection<FensanixError> errors = this.IsBOValid(bo);
				if (errors.HasErrors())
				{
					// The error is logged as it is created; only UpdateBO(bo, false) goes on after it.
					FensanixError error = FensanixErrors.ErrorUpdatingBO(s_log, typeof(T).ToString(), Convert.ToString(GetPrimaryKeyValue(bo), CultureInfo.InvariantCulture), errors);
					if (!m_onlyLogValidationErrors)
					{
						throw new FensanixException(error);
					}
				}

				if (s_log.IsDebugEnabled)
					s_log.DebugFormat("Updating TordeniaBusinessObject with key '{0}'", Convert.ToString(GetPrimaryKeyValue(bo), CultureInfo.InvariantCulture));

				// --------------------------------------------------------------------------------
				// History
				// --------------------------------------------------------------------------------
				TordeniaHistoryProvider historyProvider = new TordeniaHistoryProvider(this.Connection);
				bool recordHistory = historyProvider.DoesHistoryNeedToBeRecorded(bo, TordeniaOperationType.Update);

				// The version is raised before the update so the stored row carries a new version
				// and later concurrency checks by other users fail against their stale copy.
				bo.IncrementVersionNr();

				SetAddUpdateInformationOfBusinessObject(bo);

				string key = new SystemObjectConvertor().ConvertObjectToString(GetPrimaryKeyValue(bo));

				// The original is read from the database before the update runs; reading it after
				// the write would return the new values.
				T originalBo = null;
				if (recordHistory)
				{
					// Only loaded when history is recorded, so originalBo stays null otherwise and
					// must not be used outside that case.
					originalBo = GetBO(key);
				}

				// --------------------------------------------------------------------------------
				// Update
				// --------------------------------------------------------------------------------
				UpdateRecordInDatabase(bo);

				// With onlyUpdateHeader set, lines are neither updated, inserted nor deleted, even
				// if the in-memory collections differ from the database.
				if (!onlyUpdateHeader)
				{
					this.UpdateAllLines(bo);
				}

				// --------------------------------------------------------------------------------
				// History
				// --------------------------------------------------------------------------------
				if (!(bo is TordeniaHistory) && recordHistory)
				{
					// get the BO again from the database to have the correct keys stored in the log !!!!!
					T updatedBo = this.GetBO(key);

					historyProvider.AddHistory_Update(originalBo, updatedBo);
				}

				// --------------------------------------------------------------------------------
				// Done with everything
				// --------------------------------------------------------------------------------
				scope.Complete();
			}
		}

		/// <summary>
		/// Updates a lines of the BO.
		/// </summary>
		/// <param name="line">The line of the BO to be updated.</param>
		public void UpdateLineOfBO(TordeniaBusinessObjectLine line)
		{
			Validate.IsNotNull(line, "TordeniaBusinessObjectLine");

			// A line can only be updated on its own when it has a version column, so concurrent
			// edits still become visible.
			Collection<BusinessObjectPropertyInfo> verChangeProps = BusinessObjectsInfo.Instance[line.GetType()].GetFunctionProperties(TordeniaFieldFunctionType.Version);

			if (verChangeProps.Count == 0)
			{
				throw new FensanixException(FensanixErrors.CanNotUpdateLineIfNoVersionColumn(s_log, line.GetType().ToString()));
			}

			foreach (BusinessObjectPropertyInfo verChangeProp in verChangeProps)
			{
				// Each version property is raised by one, and the cached hash is cleared because
				// it no longer matches the new version.
				verChangeProp.PropertyInfo.SetValue(line, Convert.ToInt32(verChangeProp.PropertyInfo.GetValue(line, null)) + 1, null);

				(line as ITordeniaVersionedObject).VersionHashed = null;
			}

			this.UpdateRecordInDatabase(line);
		}

		#endregion

		/// <summary>
		/// Gets a line out of the database.
		/// </summary>
		/// <param name="lineType">The type of the line to be returned.</param>
		/// <param name="internalKey">The internal key (primary key).</param>
		/// <param name="updateLock">True/false if the line should be locked for this transaction, just in case some updates are to be made...</param>
		/// <returns>Returns the line..</returns>
		private TordeniaBusinessObjectLine GetLineOfBO(Type lineType, int internalKey, bool updateLock)
		{
			CollectionWithDispose<TordeniaBusinessObjectLine> coll = new CollectionWithDispose<TordeniaBusinessObjectLine>();

			string whereClause = SboCommands.GetWhereClauseGetLine(internalKey, this.Connection.DbCultureInfo);
			this.GetBOsByWhereClause(lineType, whereClause, null, updateLock, coll);

			if (coll.Count > 0)
			{
				// The line primary key is unique, so only the first match is used; null is
				// returned when none is found.
				return coll[0];
			}

			return null;
		}

		/// <summary>
		/// Gets a new line of a BO.
		/// </summary>
		/// <typeparam name="L">The type of the line of the business object.</typeparam>
		/// <param name="bo">The BO to get the new line for.</param>
		/// <returns>Returns the new line.</returns>
		protected L GetNewLineOfBO<L>(TordeniaBusinessObject bo) where L : TordeniaBusinessObjectLine, new()
		{
			return GetNewLine<L>(bo);
		}

		protected L GetNewLineOfLine<L>(TordeniaBusinessObjectLine boLine) where L : TordeniaBusinessObjectLine, new()
		{
			return GetNewLine<L>(boLine);
		}

		private static L GetNewLine<L>(SboBusinessObject bo) where L : TordeniaBusinessObjectLine, new()
		{
			L line = new L();

			SetParentLink(bo, line);

			return line;
		}

		#region HELPER METHODS

		private static void SetPrimaryKeyOnBO(string key, SboBusinessObject bo)
		{
			Validate.IsNotNull(bo, "BusinessObject");

			BusinessObjectInfo boInfo = BusinessObjectsInfo.Instance[bo.GetType()];

			PropertyInfo primaryKeyProperty = GetPrimaryKeyBusinessObjectPropertyInfo(boInfo).PropertyInfo;

			SetPrimaryKeyValueOnProperty(key, primaryKeyProperty, bo);
		}

		private static BusinessObjectPropertyInfo GetPrimaryKeyBusinessObjectPropertyInfo(BusinessObjectInfo boInfo)
		{
			Collection<BusinessObjectPropertyInfo> primaryKeys = boInfo.PrimaryKeys;
			// Exactly one primary key is required; zero or several throw, so composite-key BOs
			// cannot use the key-based helpers.
			switch (primaryKeys.Count)
			{
				case 0:
					throw new FensanixException(FensanixErrors.NoPrimaryKeyFound(s_log, boInfo.BusinessObjectType.ToString()));
				case 1:
					return primaryKeys[0];
				default:
					throw new FensanixException(FensanixErrors.MoreThenOnePrimaryKeyFound(s_log, boInfo.BusinessObjectType.ToString(), primaryKeys.Count));
			}
		}

		private static BusinessObjectPropertyInfo GetParentLinkBusinessObjectPropertyInfo(BusinessObjectInfo boInfo)
		{
			Collection<BusinessObjectPropertyInfo> links = boInfo.GetFunctionProperties(TordeniaFieldFunctionType.LinkToParent);

			// A line type must have exactly one parent link property; this is what ties it to its
			// header or parent line.
			switch (links.Count)
			{
				case 0:
					throw new FensanixException(FensanixErrors.NoParentLinkFound(s_log, boInfo.BusinessObjectType.ToString()));
				case 1:
					return links[0];
				default:
					throw new FensanixException(FensanixErrors.MoreThenOneParentLinkFound(s_log, boInfo.BusinessObjectType.ToString(), links.Count));
			}
		}

		private static object GetPrimaryKeyValue(SboBusinessObject bo)
		{
			Validate.IsNotNull(bo, "BusinessObject");

			BusinessObjectInfo boInfo = BusinessObjectsInfo.Instance[bo.GetType()];

			return GetPrimaryKeyBusinessObjectPropertyInfo(boInfo).PropertyInfo.GetValue(bo, null);
		}

		private static void SetPrimaryKeyValueOnProperty(string key, PropertyInfo pkProp, SboBusinessObject bo)
		{
			Type t = pkProp.PropertyType;

			// A Nullable key type is unwrapped so, for example, int? is parsed as Int32.
			if (ReflectionHelper.IsTypeNullable(t))
			{
				t = t.GetGenericArguments()[0];
			}

			object value;

			// The string key is parsed with the current culture; a non-numeric or out-of-range key
			// throws from Convert, and other key types are rejected.
			switch (Type.GetTypeCode(t))
			{
				case TypeCode.Int16:
					value = Convert.ToInt16(key);
					break;
				case TypeCode.Int32:
					value = Convert.ToInt32(key);
					break;
				case TypeCode.Int64:
					value = Convert.ToInt64(key);
					break;
				case TypeCode.UInt16:
					value = Convert.ToUInt16(key);
					break;
				case TypeCode.UInt32:
					value = Convert.ToUInt32(key);
					break;
				case TypeCode.UInt64:
					value = Convert.ToUInt64(key);
					break;
				case TypeCode.String:
					value = key;
					break;
				default:
					throw new FensanixException(FensanixErrors.UnsupportedTypeAsPrimaryKey(s_log, t.ToString()));
			}

			pkProp.SetValue(bo, value, null);
		}

		private static void SetParentLink(SboBusinessObject baseBo, SboBusinessObject line)
		{
			Validate.IsNotNull(baseBo, "BaseBusinessObject");
			Validate.IsNotNull(line, "LineBusinessObject");

			BusinessObjectInfo lineInfo = BusinessObjectsInfo.Instance[line.GetType()];

			object value = GetPrimaryKeyValue(baseBo);

			PropertyInfo parentLinkProperty = GetParentLinkBusinessObjectPropertyInfo(lineInfo).PropertyInfo;

			// --------------------------------------------------------------------------------
			// The value can be set there without any conversion:
			//  1. When the header primary key data type is the same as the lines one.
			//  2. When the header primary key data type is nullable, but the lines one isn't
			//     convertion from nulable to standard type would lead to some unknown situations.
			// --------------------------------------------------------------------------------
			parentLinkProperty.SetValue(line, value, null);
		}

		private string AddBusinessObject(T bo)
		{
			BusinessObjectInfo boInfo = BusinessObjectsInfo.Instance[typeof(T)];

			DateTime now = DateTime.Now;

			// Style versions below 2 store creation as a separate date and an SBO time value;
			// version 2 and up use one CreatedAt timestamp.
			if (boInfo.TordeniaBoStyleVersion < 2)
			{
				Collection<BusinessObjectPropertyInfo> createDateProps = boInfo.GetFunctionProperties(TordeniaFieldFunctionType.CreateDate);
				foreach (BusinessObjectPropertyInfo createDateProp in createDateProps)
				{
					createDateProp.PropertyInfo.SetValue(bo, now, null);
				}

				Collection<BusinessObjectPropertyInfo> createTimeProps = boInfo.GetFunctionProperties(TordeniaFieldFunctionType.CreateTime);

				foreach (BusinessObjectPropertyInfo createTimeProp in createTimeProps)
				{
					// Only hour and minute are kept; seconds are dropped by the SBO time format.
					createTimeProp.PropertyInfo.SetValue(bo, SboHelper.ConvertTimeToSboTime(now.Hour, now.Minute), null);
				}
			}
			else
			{
				Collection<BusinessObjectPropertyInfo> createAtProps = boInfo.GetFunctionProperties(TordeniaFieldFunctionType.CreateDateTime);
				foreach (BusinessObjectPropertyInfo createAtProp in createAtProps)
				{
					createAtProp.PropertyInfo.SetValue(bo, now, null);
				}
			}

			Collection<BusinessObjectPropertyInfo> createUserProps = boInfo.GetFunctionProperties(TordeniaFieldFunctionType.CreateBy);

			foreach (BusinessObjectPropertyInfo createUserProp in createUserProps)
			{
				createUserProp.PropertyInfo.SetValue(bo, this.Connection.InternalKeySboUser, null);
			}

			// A new record always starts at version 1; updates raise it from there.
			Collection<BusinessObjectPropertyInfo> versionProps = boInfo.GetFunctionProperties(TordeniaFieldFunctionType.Version);

			foreach (BusinessObjectPropertyInfo versionProp in versionProps)
			{
				versionProp.PropertyInfo.SetValue(bo, 1, null);
			}

			// Update date and user are stamped on insert too, so a new record shows equal create
			// and update information.
			SetAddUpdateInformationOfBusinessObject(bo);

			int? result = this.InsertRecordInDatabase(bo);


			// --------------------------------------------------------------------------------
			// In case the BO has an identity field set the value
			// --------------------------------------------------------------------------------
			if (boInfo.PrimaryKeys.Count != 1)
			{
				return null;
			}

			BusinessObjectPropertyInfo primaryKeyPropertyInfo = GetPrimaryKeyBusinessObjectPropertyInfo(boInfo);
			
			// For identity keys the value assigned by the database is copied back onto the BO so
			// lines and callers see the real key.
			if (primaryKeyPropertyInfo.ColumnDefinition.IsAutoIncrement)
			{
				if (result.HasValue)
				{
					SetPrimaryKeyValueOnProperty(result.Value.ToString(), primaryKeyPropertyInfo.PropertyInfo, bo);
				}
				else
				{
					// An auto-increment key for which the insert returned no value is treated as a
					// configuration error.
					throw new FensanixException(FensanixErrors.FensanixBusinessObjectHasNoIdentityColumnAsPrimaryKey(s_log, typeof(T).ToString()));
				}
			}

			return Convert.ToString(primaryKeyPropertyInfo.PropertyInfo.GetValue(bo, null), CultureInfo.InvariantCulture);
		}

		private void SetAddUpdateInformationOfBusinessObject(T bo)
		{
			BusinessObjectInfo boInfo = BusinessObjectsInfo.Instance[typeof(T)];
			// Called both on add and on update, stamping the current local time and the connected
			// SBO user.
			DateTime now = DateTime.Now;

			if (boInfo.TordeniaBoStyleVersion < 2)
			{
 				Collection<BusinessObjectPropertyInfo> updateDateProps = boInfo.GetFunctionProperties(TordeniaFieldFunctionType.UpdateDate);

				foreach (BusinessObjectPropertyInfo updateDateProp in updateDateProps)
				{
					updateDateProp.PropertyInfo.SetValue(bo, now, null);
				}

				Collection<BusinessObjectPropertyInfo> updateTimeProps = boInfo.GetFunctionProperties(TordeniaFieldFunctionType.UpdateTime);

				foreach (BusinessObjectPropertyInfo updateTimeProp in updateTimeProps)
				{
					updateTimeProp.PropertyInfo.SetValue(bo, SboHelper.ConvertTimeToSboTime(now.Hour, now.Minute), null);
				}
			}
			else
			{
 				Collection<BusinessObjectPropertyInfo> updateAtProps = boInfo.GetFunctionProperties(TordeniaFieldFunctionType.UpdateDateTime);

				foreach (BusinessObjectPropertyInfo updateAtProp in updateAtProps)
				{
					updateAtProp.PropertyInfo.SetValue(bo, now, null);
				}
			}

			Collection<BusinessObjectPropertyInfo> updateUserProps = boInfo.GetFunctionProperties(TordeniaFieldFunctionType.UserSign);

			foreach (BusinessObjectPropertyInfo updateUserProp in updateUserProps)
			{
				updateUserProp.PropertyInfo.SetValue(bo, this.Connection.InternalKeySboUser, null);
			}
		}

		/// <summary>
		/// Checks if the BO has been updated by another user or program in the mean time.
		/// </summary>
		/// <param name="bo">The BO to be checked.</param>
		/// <returns>True/false indicating if the BO has been changed defined.</returns>
		private bool CheckIfBoChanged(T bo)
		{
			BusinessObjectInfo boInfo = BusinessObjectsInfo.Instance[typeof(T)];

			Collection<BusinessObjectPropertyInfo> versionProps = boInfo.GetFunctionProperties(TordeniaFieldFunctionType.Version);

			if (versionProps.Count == 0)
			{
				return false;
			}

			// The check query is run with an update lock so the row stays locked between the check
			// and the update in the same transaction.
			using (ISboRecordset isBoChangedRecordset = this.GetViewProvider().RunQuery(GetQueryIsBoChanged(bo, true)))
			{
				// Zero rows means no record matched the primary key together with the version hash
				// the BO carries, so the stored version differs or the record is gone.
				return isBoChangedRecordset.RecordCount == 0;
			}
		}

		private string GetQueryIsBoChanged(T bo, bool updateLock)
		{
			BusinessObjectInfo boInfo = BusinessObjectsInfo.Instance[typeof(T)];

			Collection<BusinessObjectPropertyInfo> versionProps = boInfo.GetFunctionProperties(TordeniaFieldFunctionType.Version);

			if (versionProps.Count == 0)
			{
				return null;
			}

			if (!(bo is ITordeniaVersionedObject))
			{
				return null;
			}

			string tableName = boInfo.TableName;

			BusinessObjectPropertyInfo primaryKeyProperty = GetPrimaryKeyBusinessObjectPropertyInfo(boInfo);

			PropertyInfo primaryKeyPropertyInfo = primaryKeyProperty.PropertyInfo;
			string primaryKeyColumnName = primaryKeyProperty.ColumnDefinition.ColumnName;
			object primaryKeyValue = primaryKeyPropertyInfo.GetValue(bo, null);

			string versionColumnName = versionProps[0].ColumnDefinition.ColumnName;
			var versionHashedObject = (bo as ITordeniaVersionedObject).VersionHashed;

			return SboCommands.GetQueryIsBoChanged(tableName, primaryKeyColumnName, primaryKeyValue, versionColumnName, 
				versionHashedObject, updateLock, this.Connection);
		}

		#endregion

		#region DELETE LINES

		private void DeleteAllLines(SboBusinessObject bo)
		{
			this.RunThroughAllLines(bo, this.DeleteLines, false);
		}

		private void DeleteLines(SboBusinessObject bo, IList lines, bool updateLock, string orderBy)
		{
			foreach (TordeniaBusinessObjectLine line in lines)
			{
				this.DeleteLine(line);
			}
		}

		/// <summary>
		/// Deletes a BO line and all it's child lines from the database.
		/// </summary>
		/// <param name="line">The line to be deleted.</param>
		protected virtual void DeleteLine(TordeniaBusinessObjectLine line)
		{
			// Child lines are deleted before the line itself, recursing to any depth.
			this.DeleteAllLines(line);

			this.DeleteRecordInDatabase(line);
		}

		#endregion

		#region GET LINES

		private void GetAllLines(SboBusinessObject bo, bool updateLock)
		{
			this.RunThroughAllLines(bo, this.GetLines, updateLock);
		}

		private void GetArchivedLines(SboBusinessObject bo, IList lines, bool updateLock, string orderBy)
		{
			// The element type of the generic lines collection decides which table is read, so
			// line properties must be generic lists.
			Type type = lines.GetType().GetGenericArguments()[0];
			BusinessObjectInfo parentBoInfo = BusinessObjectsInfo.Instance[bo.GetType()];
			BusinessObjectInfo childLineBoInfo = BusinessObjectsInfo.Instance[type];

			// Both parent and line types need an archive table; otherwise archived lines cannot be
			// read.
			if (parentBoInfo.ArchiveTableName == null || childLineBoInfo.ArchiveTableName == null)
			{
				throw new InvalidOperationException("Archiving configuration of " + bo.GetType().Name + " and/or " + type.Name + " is incomplete, retrieving archived data not possible");
			}

			// Build where clause
			object primaryKeyValue = GetPrimaryKeyBusinessObjectPropertyInfo(parentBoInfo).PropertyInfo.GetValue(bo, null);
			string parentLinkColumnName = GetParentLinkBusinessObjectPropertyInfo(childLineBoInfo).ColumnDefinition.ColumnName;

			DbQueryBuilder builder = this.Connection.DbTool.GetQueryBuilder(false);
			// The parent key is embedded through the query builder, quoted according to its own
			// type.
			builder.Append(builder.AsIdentifier(parentLinkColumnName), " = ", builder.AsOwnType(primaryKeyValue));

			TordeniaInternalBusinessObjectHelper.GetArchivedBOsByWhereClause(s_log, this.Connection, childLineBoInfo, builder, null, lines);

			// Retrieve any child lines linked to these line items.
			foreach (TordeniaBusinessObjectLine line in lines)
			{
				GetArchivedBOLines(line);
			}
		}

		private void GetLines(SboBusinessObject bo, IList lines, bool updateLock, string orderBy)
		{
			Type type = lines.GetType().GetGenericArguments()[0];
			BusinessObjectInfo parentBoInfo = BusinessObjectsInfo.Instance[bo.GetType()];
			BusinessObjectInfo childLineBoInfo = BusinessObjectsInfo.Instance[type];

			// Build where clause
			object primaryKeyValue = GetPrimaryKeyBusinessObjectPropertyInfo(parentBoInfo).PropertyInfo.GetValue(bo, null);
			string parentLinkColumnName = GetParentLinkBusinessObjectPropertyInfo(childLineBoInfo).ColumnDefinition.ColumnName;

			string whereClause = SboCommands.GetWhereClauseGetLines(parentLinkColumnName, primaryKeyValue, this.Connection.DbCultureInfo);
			this.GetBOsByWhereClause(type, whereClause, orderBy, updateLock, lines);

			// Retrieve any child lines linked to these line items.
			foreach (TordeniaBusinessObjectLine line in lines)
			{
				// Lines are loaded recursively, so a line's own child collections are filled with
				// the same lock setting.
				GetAllLines(line, updateLock);
			}
		}

		#endregion

		#region UPDATE LINES

		private void UpdateAllLines(SboBusinessObject bo)
		{
			this.RunThroughAllLines(bo, this.UpdateLines, false);
		}

		/// <summary>
		/// Updates a BO line and all it's child lines to the database.
		/// </summary>
		/// <param name="line">The line to be updated.</param>
		protected virtual void UpdateLine(SboBusinessObject line)
		{
			// Child lines are synchronised before the line's own record is written.
			this.UpdateAllLines(line);

			this.UpdateRecordInDatabase(line);
		}

		private void UpdateLines(SboBusinessObject bo, IList lines, bool updateLock, string orderBy)
		{
			List<int> removedLineCodes = new List<int>();

			Type type = lines.GetType().GetGenericArguments()[0];
			BusinessObjectInfo parentBoInfo = BusinessObjectsInfo.Instance[bo.GetType()];
			BusinessObjectInfo childLineBoInfo = BusinessObjectsInfo.Instance[type];

			TordeniaDictionary<int, string> updatedLinesWithHashedValue = new TordeniaDictionary<int, string>();

			bool checkVersion = false;
			string versionColumnName = null;

			Collection<BusinessObjectPropertyInfo> verChangeProps = childLineBoInfo.GetFunctionProperties(TordeniaFieldFunctionType.Version);
			if (verChangeProps.Count > 0)
			{
				// ReSharper disable once NotAccessedVariable
				PropertyInfo verChangePropInfo = verChangeProps[0].PropertyInfo;
				versionColumnName = verChangeProps[0].ColumnDefinition.ColumnName;

				checkVersion = true;
			}

			bool onlyUpdateCountingLines = false;
			PropertyInfo onlyUpdateCountingLinesPropInfo = null;
			Collection<BusinessObjectPropertyInfo> onlyUpdateCountingLinesProp = childLineBoInfo.GetFunctionProperties(TordeniaFieldFunctionType.OnlyUpdateCountingLines);
			if (onlyUpdateCountingLinesProp.Count > 0)
			{
				onlyUpdateCountingLinesPropInfo = onlyUpdateCountingLinesProp[0].PropertyInfo;

				onlyUpdateCountingLines = true;
			}

			string parentLinkColumnName = GetParentLinkBusinessObjectPropertyInfo(childLineBoInfo).ColumnDefinition.ColumnName;
			object primaryKeyValue = GetPrimaryKeyBusinessObjectPropertyInfo(parentBoInfo).PropertyInfo.GetValue(bo, null);
			string childLineTablePrimaryKeyColumnName = GetPrimaryKeyBusinessObjectPropertyInfo(childLineBoInfo).ColumnDefinition.ColumnName;

			// The query returns the key and version hash of every line currently stored for this
			// parent; the version column is passed as null when the line type has no version
			// property.
			using (ISboRecordset recordset = this.GetViewProvider().RunQuery(SboCommands.GetQueryGetLineCodes(childLineTablePrimaryKeyColumnName, parentLinkColumnName, primaryKeyValue, type, versionColumnName, updateLock, this.Connection)))
			{
				while (!recordset.EoF)
				{
					int key = (int)recordset["Key"];
					removedLineCodes.Add(key);

					if (checkVersion)
					{
						updatedLinesWithHashedValue.Add(key, (string)recordset["VersionHashed"]);
					}

					recordset.MoveNext();
				}
			}

			// Sort through the collection with added and updated lines, update the updated lines and collect the inserted ones.
			Collection<TordeniaBusinessObjectLine> insertedLines = new Collection<TordeniaBusinessObjectLine>();
			foreach (TordeniaBusinessObjectLine line in lines)
			{
				int? key = (int?)GetPrimaryKeyValue(line);

				if (key.HasValue) // Existing record to be updated
				{
					// Check the variable.
					if (checkVersion)
					{
						string hashValue;

						// A line key missing from the freshly read key list means the row no
						// longer belongs to this parent or was deleted meanwhile; both count as a
						// change by another user.
						if (updatedLinesWithHashedValue.TryGetValue(key.Value, out hashValue))
						{
							// The hash read from the database is compared with the hash the caller
							// loaded, so any intervening update of that line raises a concurrency
							// error before anything is written.
							if (hashValue != (line as ITordeniaVersionedObject).VersionHashed)
							{
								throw new FensanixException(FensanixErrors.BusinessObjectChangedByOtherUser(s_log, type.ToString(), Convert.ToString(key.Value, CultureInfo.InvariantCulture)));
							}
						}
						else // The header has been updated without lines so we cannot match the hash value
						{
							throw new FensanixException(FensanixErrors.BusinessObjectChangedByOtherUser(s_log, type.ToString(), Convert.ToString(key.Value, CultureInfo.InvariantCulture)));
						}
					}

					// When the line type has an OnlyUpdateCountingLines property, a line is
					// written only if that flag is true; its version check above still runs either
					// way.
					if (!onlyUpdateCountingLines || ((bool)onlyUpdateCountingLinesPropInfo.GetValue(line, null)))
					{
						this.UpdateLine(line);
					}

					// Every key still present in the BO is struck off; whatever is left after the
					// loop exists in the database but not in the BO and is deleted below.
					if (removedLineCodes.Contains(key.Value))
					{
						removedLineCodes.Remove(key.Value);
					}
				}
				else // New record to be added
				{
					insertedLines.Add(line);
				}
			}

			// Delete the remaining items in the removed lines
			if (removedLineCodes.Count > 0)
			{
				// Removed lines are re-read with an update lock so their own child lines can be
				// walked and deleted before the line record itself.
				foreach (int code in removedLineCodes)
				{
					TordeniaBusinessObjectLine removedLine = GetLineOfBO(type, code, true);
					this.DeleteLine(removedLine);
				}
			}

			// Add the new records
			foreach (TordeniaBusinessObjectLine line in insertedLines)
			{
				this.AddLine(bo, line);
			}
		}

		#endregion

		#region SHARED

		protected void RunThroughAllLines(SboBusinessObject bo, TordeniaBusinessObjectLinesHandler linesHandler, bool updateLock)
		{
			foreach (PropertyInfo linesPropInfo in BusinessObjectsInfo.Instance[bo.GetType()].LineProperties)
			{
				// Every property marked as lines must hold an IList instance; a null or non-list
				// value throws.
				IList lines = linesPropInfo.GetValue(bo, null) as IList;

				if (lines == null)
				{
					throw new FensanixException(FensanixErrors.TordeniaLinesAttributeMustBeDefinedOnACollection(s_log, linesPropInfo.PropertyType.ToString()));
				}

				TordeniaLinesAttribute attribute = SboAttributeHelper.GetSboUserDefinedObjectLinesAttribute(linesPropInfo);
				string orderBy = attribute.OrderBy;

				// --------------------------------------------------------------------------------
				// Run the handler
				// --------------------------------------------------------------------------------
				linesHandler(bo, lines, updateLock, orderBy);
			}
		}

		protected virtual void AddLine(SboBusinessObject bo, TordeniaBusinessObjectLine line)
		{
			Type lineType = line.GetType();
			BusinessObjectInfo lineInfo = BusinessObjectsInfo.Instance[lineType];

			// --------------------------------------------------------------------------------
			// Set the counting lines property
			// --------------------------------------------------------------------------------
			Collection<BusinessObjectPropertyInfo> lineVerChangeProp = lineInfo.GetFunctionProperties(TordeniaFieldFunctionType.Version);

			// New lines start at version 1, like new headers.
			foreach (BusinessObjectPropertyInfo verChangeProp in lineVerChangeProp)
			{
				verChangeProp.PropertyInfo.SetValue(line, 1, null);
			}

			// --------------------------------------------------------------------------------
			// Get the parent link information and set the parent link value
			// --------------------------------------------------------------------------------
			SetParentLink(bo, line);

			// --------------------------------------------------------------------------------
			// Insert the line in the database
			// --------------------------------------------------------------------------------
			int? result = this.InsertRecordInDatabase(line);

			// --------------------------------------------------------------------------------
			// In case the BO has an identity field set the value
			// --------------------------------------------------------------------------------
			BusinessObjectPropertyInfo pkProp = GetPrimaryKeyBusinessObjectPropertyInfo(lineInfo);

			if (pkProp.ColumnDefinition.IsAutoIncrement)
			{
				if (result.HasValue)
				{
					SetPrimaryKeyValueOnProperty(result.Value.ToString(), pkProp.PropertyInfo, line);
				}
				else
				{
					throw new FensanixException(FensanixErrors.FensanixBusinessObjectHasNoIdentityColumnAsPrimaryKey(s_log, lineType.ToString()));
				}
			}

			// --------------------------------------------------------------------------------
			// Call the Add method on all the child lines
			// --------------------------------------------------------------------------------
			this.AddAllLines(line);
		}

		private void AddAllLines(SboBusinessObject bo)
		{
			this.RunThroughAllLines(bo, this.AddLines, false);
		}

		private void AddLines(SboBusinessObject bo, IList lines, bool updateLock, string orderBy)
		{
			foreach (TordeniaBusinessObjectLine line in lines)
			{
				this.AddLine(bo, line);
			}
		}

		#endregion

		#region TRANSACTION NOTIFICATION

		private static string GetTransactionTypeAsString(SboTransactionType transactionType)
		{
			// Unknown transaction types map to null, which is then passed on unchanged to the
			// notification.
			switch (transactionType)
			{
				case SboTransactionType.Add:
					return "A";
				case SboTransactionType.Update:
					return "U";
				case SboTransactionType.Delete:
					return "D";
				case SboTransactionType.Cancel:
					return "C";
				case SboTransactionType.Close:
					return "L";
				default:
					return null;
			}
		}

		/// <summary>
		/// Runs the transaction notification method defined.
		/// </summary>
		/// <param name="bo">The BO to run the transaction notification for.</param>
		/// <param name="transactionType">The type of the transaction.</param>
		protected void RunTransactionNotification(T bo, SboTransactionType transactionType)
		{
			BusinessObjectInfo boInfo = BusinessObjectsInfo.Instance[typeof(T)];

			string objectType = boInfo.ObjectType;

			if (string.IsNullOrEmpty(objectType))
			{
				throw new FensanixException(FensanixErrors.NoObjectTypeDefinedOnBusinessObject(s_log, typeof(T).ToString()));
			}

			BusinessObjectPropertyInfo primaryKeyPropertyInfo = GetPrimaryKeyBusinessObjectPropertyInfo(boInfo);

			string primaryKeyColumnName = primaryKeyPropertyInfo.ColumnDefinition.ColumnName;
			// Only the single primary key column is sent, hence the column count of 1.
			string primaryKeyColumnValue = Convert.ToString(primaryKeyPropertyInfo.PropertyInfo.GetValue(bo, null));

			DataSet result = this.RunTransactionNotification(objectType, GetTransactionTypeAsString(transactionType), 1, primaryKeyColumnName, primaryKeyColumnValue);

			// The notification result is handed on for processing and error reporting.
			SboRecordsetHelper.ProcessTransactionNotificationResults(result, s_log);
		}

		#endregion

		#region GetBOSByWhereClause

		/// <summary>
		/// Gets the BO's using a where clause.
		/// </summary>
		/// <param name="log">Logger</param>
		/// <param name="whereClause">The where clause.</param>
		/// <param name="orderByClause">The order by clause.</param>
		/// <param name="resultsLimit">The maximum amount of results.</param>
		/// <param name="updateLock">A flag defining if the returned BO's should be locked from editing for the duration of the database transaction.</param>
		/// <param name="addLines">A flag defining if the lines of the BO should be added too.</param>
		/// <returns>Returns all the BO's found.</returns>
		public List<T> GetBOsByWhereClause(ILog log, string whereClause, string orderByClause, int resultsLimit, bool updateLock, bool addLines)
		{
			List<T> result = new List<T>();
			this.GetBOsByWhereClause(log, whereClause, orderByClause, resultsLimit, updateLock, result, addLines);
			return result;
		}

		/// <summary>
		/// Gets the BO's using a where clause.
		/// </summary>
		/// <param name="log">Logger</param>
		/// <param name="whereClause">The where clause.</param>
		/// <param name="orderByClause">The order by clause.</param>
		/// <param name="resultsLimit">The maximum amount of results.</param>
		/// <param name="updateLock">A flag defining if the returned BO's should be locked from editing for the duration of the database transaction.</param>
		/// <param name="coll">The IList collection to which the found BO's should be added to.</param>
		/// <param name="addLines">A flag defining if the lines of the BO should be added too.</param>
		public void GetBOsByWhereClause(ILog log, string whereClause, string orderByClause, int resultsLimit, bool updateLock, IList coll, bool addLines)
		{
			DbQueryBuilder queryBuilder = this.Connection.DbTool.GetQueryBuilder(false);

			var boInfo = BusinessObjectsInfo.Instance[typeof(T)];
			// Whether the row limit is written as TOP depends on the connection's
			// ReturnsNullValues setting.
			bool limitUseTop = !this.Connection.ReturnsNullValues;
			TordeniaInternalBusinessObjectHelper.AddSelectFromStatementGetBO(queryBuilder, boInfo, updateLock, resultsLimit, limitUseTop);

			if (!string.IsNullOrEmpty(whereClause))
			{
				// The where and order by clauses are appended as raw SQL text, so callers must
				// supply valid, properly quoted expressions.
				queryBuilder.Append("\r\n WHERE ", whereClause);
			}

			if (!string.IsNullOrEmpty(orderByClause))
			{
				queryBuilder.Append("\r\n ORDER BY ", orderByClause);
			}

			using (DbDataReader recordset = this.Connection.CreateCommand(queryBuilder.ToString()).ExecuteReader())
			{
				while (recordset.Read())
				{
					SboBusinessObject bo = TordeniaInternalBusinessObjectHelper.ConvertToBO(boInfo, recordset);
					coll.Add(bo);
				}
			}

			// Lines are loaded only after the reader is closed, since loading them runs further
			// queries on the same connection.
			if (addLines)
			{
				foreach (SboBusinessObject bo in coll)
				{
					this.GetAllLines(bo, updateLock);
				}
			}
		}

		#endregion
	}
}
