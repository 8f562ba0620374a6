/*
 * Reads, validates and writes Code/Name user table records keyed by Code. GetBO fills Code on a
 * new T to look a record up and copies the loaded Code into OldCode, which IsBOValid compares to
 * refuse a changed key on update. AddBO runs IsNewBOValid, which needs a non-empty Code not yet in
 * the table, and returns that Code as the key. CheckBO adds a required Name to the base checks.
 * Every write requires an open transaction.
 */
using System;
using System.Collections.ObjectModel;
using System.Reflection;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Foundation.Data.Sbo.Globalization;
using Fensanix.Foundation.Data.Sbo.Utilities;
using Fensanix.Foundation.Data.Sbo.ViewObjects;
using Fensanix.Foundation.Diagnostics;
using Fensanix.Foundation.Sbo;
using Fensanix.Foundation.Utilities;

namespace Fensanix.Foundation.Data.Sbo.Providers.Generics
{
	/// <summary>
	/// Code/Name user table records with no DI API business object; reads and writes go through
	/// TordeniaInternalBusinessObjectHelper.
	/// </summary>
	public abstract class SboUserTableNoObjectProvider<T> : SboBOProviderBase<T> where T : SboUserTableNoObject, new()
	{
		public override T GetBO(string key)
		{
			s_log.DebugFormat("Getting BO of a user table no object with code '{0}'", key);

			// A null or empty key throws here, so callers that may hold an empty code check it
			// first, as IsNewBOValid does.
			Validate.IsNotNullOrEmpty(key, "UserTableNoObjectCode");

			T userTableNoobject = new T();
			userTableNoobject.Code = key;

			T returnedBO = TordeniaInternalBusinessObjectHelper.GetBOByKey<T>(s_log, this.Connection, userTableNoobject);
			if (returnedBO != null)
			{
				returnedBO.OldCode = returnedBO.Code;
			}
			return returnedBO;
		}

		public override T GetNewBO()
		{
			// Returns a fresh instance with no Code; IsNewBOValid rejects it until Code is set.
			return new T();
		}

		public override void UpdateBO(T bo, bool onlyUpdateHeader, bool baseDocumentIsClosing)
		{
			s_log.Debug("Updating BO of a user table no object");

			Validate.IsNotNull(bo, "UserTableNoObject");
			if (!this.Connection.InTransaction)
			{
				throw new FensanixException(FensanixErrors.TransactionMustBeStarted(s_log));
			}

			// Check the bo data
			Collection<FensanixError> errors = IsBOValid(bo);
			// Validation runs before the write, so a record whose Code differs from OldCode or
			// that fails the base checks is never written.
			if (errors.HasErrors())
			{
				throw new FensanixException(FensanixErrors.ErrorUpdatingBO(s_log, typeof(T).ToString(), bo.Code, errors));
			}

			if (s_log.IsDebugEnabled)
			{
				s_log.DebugFormat("Updating user table no object data with code '{0}'", bo.Code);
			}
			TordeniaInternalBusinessObjectHelper.UpdateBOUsingRecordset(s_log, bo, this.Connection);
		}

		public override void DeleteBO(T bo)
		{
			s_log.Debug("Deleting BO of a user table no object");

			Validate.IsNotNull(bo, "UserTableNoObject");
			if (!this.Connection.InTransaction)
			{
				throw new FensanixException(FensanixErrors.TransactionMustBeStarted(s_log));
			}


			if (s_log.IsDebugEnabled)
			{
				s_log.DebugFormat("Deleting user table no object data with code '{0}'", bo.Code);
			}
			// Deletion runs no validation; only the null check and the open transaction are
			// required.
			TordeniaInternalBusinessObjectHelper.DeleteBOUsingRecordset(s_log, bo, this.Connection);
		}

		public override string AddBO(T bo)
		{
			s_log.Debug("Adding BO of a user table no object");

			Validate.IsNotNull(bo, "UserTableNoObject");
			if (!this.Connection.InTransaction)
			{
				throw new FensanixException(FensanixErrors.TransactionMustBeStarted(s_log));
			}

			// Check the bo data
			Collection<FensanixError> errors = IsNewBOValid(bo);
			if (errors.HasErrors())
			{
				throw new FensanixException(FensanixErrors.ErrorAddingBO(s_log, typeof(T).ToString(), bo.Code, errors));
			}

			if (s_log.IsDebugEnabled)
			{
				s_log.DebugFormat("Adding user table no object data with code '{0}'", bo.Code);
			}
			TordeniaInternalBusinessObjectHelper.InsertBOUsingRecordset(s_log, bo, this.Connection, false);

			// The returned key is the record's own Code, since the table is keyed by it.
			return bo.Code;
		}

		public override Collection<FensanixError> IsBOValid(T bo)
		{
			Validate.IsNotNull(bo, "UserTableNoObject");

			Collection<FensanixError> errors = base.IsBOValid(bo);

			//Code value cannot be changed
			if (bo.Code != bo.OldCode)
			{
				// Example: a record loaded with Code "A1" and then set to "B2" has OldCode "A1"
				// and Code "B2", so this error is added and UpdateBO throws.
				errors.Add(FensanixErrors.CodeValueUserTableNoObjectChanged(s_log, typeof(T).ToString(), bo.OldCode, bo.Code));
			}

			return errors;
		}

		public override Collection<FensanixError> IsNewBOValid(T bo)
		{
			Validate.IsNotNull(bo, "UserTableNoObject");

			Collection<FensanixError> errors = base.IsNewBOValid(bo);

			// Code value cannot be empty
			if (String.IsNullOrEmpty(bo.Code))
			{
				errors.Add(FensanixErrors.CodeValueUserTableNoObjectIsEmpty(s_log, typeof(T).ToString()));
			}
			else
			{
				// Code value must be unique
				T o = GetBO(bo.Code);
				// GetBO returns the stored record when the code is taken, and the finally block
				// disposes that record even if adding the error throws. Example: if Code "A1" is
				// already stored, one already-used error is added.
				try
				{
					if (o != null)
					{
						errors.Add(FensanixErrors.CodeValueUserTableNoObjectAlreadyUsed(s_log, typeof(T).ToString(), bo.Code));
					}
				}
				finally
				{
					if (o != null)
					{
						((IDisposable)o).Dispose();
					}
				}
			}

			return errors;
		}

		protected override void CheckBO(Collection<FensanixError> errors, T bo, bool baseDocumentIsClosing)
		{
			base.CheckBO(errors, bo, baseDocumentIsClosing);
			
			// A null or empty Name adds an error whose type name comes from the runtime type of bo
			// rather than from T.
			if (String.IsNullOrEmpty(bo.Name))
			{
				errors.Add(FensanixErrors.NameValueUserTableNoObjectIsEmpty(s_log, bo.GetType().ToString()));
			}

		}

		private static readonly ILog s_log = LogProvider.GetLogger(MethodInfo.GetCurrentMethod().DeclaringType);
	}
}
