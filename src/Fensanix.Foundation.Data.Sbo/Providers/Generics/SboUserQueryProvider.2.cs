/*
 * Reads and writes SAP Business One user queries through the DI API and returns each one as a T
 * derived from SboUserQuery. A query is found by numeric key plus category, by the same pair given
 * as strings and parsed to integers, or by name. The name lookup uses a SQL recordset to find the
 * key and category, then loads the object with the numeric lookup; lookup by a single string key
 * is refused. Add, update and delete need Connection to be in a transaction and treat any nonzero
 * DI return code as failure, reading the error code and text from the Company. FensanixException
 * passes through unchanged, and any other exception is wrapped in one.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.InteropServices;
using SAPbobsCOM;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Foundation.Data.Sbo.ViewObjects;
using Fensanix.Foundation.Data.Sbo.Utilities;
using Fensanix.Foundation.Diagnostics;

namespace Fensanix.Foundation.Data.Sbo.Providers.Generics
{
	public abstract class SboUserQueryProvider<T> : SboBOProviderBase<T> where T : SboUserQuery
	{
		#region Fields

		/// <summary>
		/// Kept in a static field, which in a generic class exists once for each closed T.
		/// </summary>
		private static readonly ILog s_log = LogProvider.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

		#endregion

		protected SboUserQueryProvider() { }

		#region Methods

		#region Helper methods

		/// <summary>
		/// Returns a fresh, unsaved user-query object wrapped as T. Errors other than
		/// FensanixException are wrapped so callers see one exception type.
		/// </summary>
		public override T GetNewBO()
		{
            // The DI object is created through the connection and handed straight to
            // ConvertSboObjectToBO; it is not released here.
            try
            {
                s_log.Debug("Getting new user query");

                IUserQueries userQueries = this.SboConnection.GetSBOBusinessObject<IUserQueries>(BoObjectTypes.oUserQueries);

                return ConvertSboObjectToBO(userQueries);
            }
			catch (FensanixException)
			{
				throw;
			}
			catch (Exception ex)
			{
                throw new FensanixException(FensanixErrors.UnknownErrorGettingNewBO(s_log, typeof(T).ToString(), ex), ex);
			}
		}

		/// <summary>
		/// Loads the user query identified by the pair (key, category), and returns null when
		/// GetByKey finds no entry for that pair.
		/// </summary>
		public T GetBO(int key, int category)
		{
			s_log.DebugFormat("Getting userQuery with integer key '{0}' and integer category '{1}'", key, category);

            IUserQueries userQueries = null;

            // The finally block releases the COM object only while this flag is true. It starts
            // true, so a miss or an exception frees the object, and it is cleared only when the
            // object is passed on to ConvertSboObjectToBO.
            bool releaseComObject = true;
            try
            {
                userQueries = this.SboConnection.GetSBOBusinessObject<IUserQueries>(BoObjectTypes.oUserQueries);

                if (userQueries.GetByKey(key, category))
                {
                    s_log.DebugFormat("User found with key '{0}' and category '{1}'", key, category);

                    releaseComObject = false;

                    return ConvertSboObjectToBO(userQueries);
                }
                else
                {
                    s_log.InfoFormat("No userQuery found with key '{0}' and category '{1}'", key, category);

                    releaseComObject = true;

                    return null;
                }
            }
            catch (FensanixException)
            {
                throw;
            }
            catch (Exception ex)
            {
                throw new FensanixException(FensanixErrors.UnknownErrorGettingBO(s_log, typeof(T).ToString(), key.ToString(System.Globalization.CultureInfo.InvariantCulture), ex), ex);
            }
            finally
            {
                if (releaseComObject && (userQueries != null))
                {
                    Marshal.ReleaseComObject(userQueries);
                    userQueries = null;
                }
            }
		}

		/// <summary>
		/// A user query needs both an internal key and a category, so one string cannot identify
		/// it; use the two-argument GetBO or GetUserQueryByName instead.
		/// </summary>
		public override T GetBO(string key)
		{
			throw new NotSupportedException("Get user query by name or by key and category.");
		}

		/// <summary>
		/// Both strings are parsed with the invariant culture and passed to GetBO(int, int), so
		/// "12" and "3" load the same query as GetBO(12, 3).
		/// </summary>
		public T GetBO(string key, string category)
		{
			s_log.DebugFormat("Getting user query with string key '{0}'", key);

			// Only key is checked for null or empty; category goes straight to parsing.
			Validate.IsNotNullOrEmpty(key, "UserQueryKey");

			int keyAsInt;
			try
			{
				// A non-numeric value such as "12a" raises FormatException, which becomes a
				// KeyMustBeTypeInteger error. Other parse exceptions, such as OverflowException
				// for a number above Int32.MaxValue, are not caught here.
				keyAsInt = Int32.Parse(key, System.Globalization.CultureInfo.InvariantCulture);
			}
			catch (FormatException)
			{
				throw new FensanixException(FensanixErrors.KeyMustBeTypeInteger(s_log, typeof(T).ToString(), key));
			}

			int categoryAsInt;
			try
			{
				categoryAsInt = Int32.Parse(category, System.Globalization.CultureInfo.InvariantCulture);
			}
			catch (FormatException)
			{
				throw new FensanixException(FensanixErrors.KeyMustBeTypeInteger(s_log, typeof(T).ToString(), category));
			}

			return GetBO(keyAsInt, categoryAsInt);
		}

        public override void UpdateBO(T bo, bool onlyUpdateHeader, bool baseDocumentIsClosing)
        {
            s_log.Debug("Updating user query");

            Validate.IsNotNull(bo, "SboUserQuery");

            // Writes are only allowed inside a transaction on Connection, and this check runs
            // before any DI call is made.
            if (!Connection.InTransaction)
                throw new FensanixException(FensanixErrors.TransactionMustBeStarted(s_log));

            try
            {
                if (s_log.IsDebugEnabled)
                    s_log.DebugFormat("Updating user query with internalKey '{0}'", bo.InternalKey);

                // Update returns 0 on success. For any other value the DI error code and
                // description are read from the Company right away and reported with the internal
                // key.
                if (bo.SboObject.Update() != 0)
                    throw new FensanixException(FensanixErrors.SboErrorUpdatingBO(s_log, typeof(T).ToString(), bo.InternalKey.ToString(System.Globalization.CultureInfo.InvariantCulture), this.SboConnection.Company.GetLastErrorCode(), this.SboConnection.Company.GetLastErrorDescription()));
            }
            catch (FensanixException)
            {
                throw;
            }
            catch (Exception ex)
            {
                throw new FensanixException(FensanixErrors.UnknownErrorUpdatingBO(s_log, typeof(T).ToString(), bo.InternalKey.ToString(System.Globalization.CultureInfo.InvariantCulture), ex), ex);
            }
        }

		public override string AddBO(T bo)
		{
			s_log.Debug("Adding user query");

			Validate.IsNotNull(bo, "SboUserQuery");

			if (!Connection.InTransaction)
				throw new FensanixException(FensanixErrors.TransactionMustBeStarted(s_log));

			try
			{
				if (s_log.IsDebugEnabled)
					s_log.DebugFormat("Adding user query with internalKey '{0}'", bo.InternalKey);

				if (bo.SboObject.Add() != 0)
					throw new FensanixException(FensanixErrors.SboErrorAddingBO(s_log, typeof(T).ToString(), bo.InternalKey.ToString(System.Globalization.CultureInfo.InvariantCulture), this.SboConnection.Company.GetLastErrorCode(), this.SboConnection.Company.GetLastErrorDescription()));

				// Read right after a successful Add, so the key is the one the Company gives the
				// object just added.
				return this.SboConnection.Company.GetNewObjectKey();
			}
			catch (FensanixException)
			{
				throw;
			}
			catch (Exception ex)
			{
				throw new FensanixException(FensanixErrors.UnknownErrorAddingBO(s_log, typeof(T).ToString(), bo.InternalKey.ToString(System.Globalization.CultureInfo.InvariantCulture), ex), ex);
			}
		}

		public override void DeleteBO(T bo)
		{
			s_log.Debug("Deleting user query");

			Validate.IsNotNull(bo, "SboUserQuery");

			if (!Connection.InTransaction)
				throw new FensanixException(FensanixErrors.TransactionMustBeStarted(s_log));

			if (s_log.IsDebugEnabled)
				s_log.DebugFormat("Deleting user query with internalKey '{0}'", bo.InternalKey);

			try
			{
				if (bo.SboObject.Remove() != 0)
					throw new FensanixException(FensanixErrors.SboErrorDeletingBO(s_log, typeof(T).ToString(), bo.InternalKey.ToString(System.Globalization.CultureInfo.InvariantCulture), this.SboConnection.Company.GetLastErrorCode(), this.SboConnection.Company.GetLastErrorDescription()));
			}
			catch (FensanixException)
			{
				throw;
			}
			catch (Exception ex)
			{
				throw new FensanixException(FensanixErrors.UnknownErrorDeletingBO(s_log, typeof(T).ToString(), bo.InternalKey.ToString(System.Globalization.CultureInfo.InvariantCulture), ex), ex);
			}
		}

		#endregion

		#region Specific methods

		/// <summary>
		/// For exactly one match, the row's IntrnalKey and QCategory columns are passed to
		/// GetBO(int, int) to load the full DI object.
		/// </summary>
		public T GetUserQueryByName(string name)
		{
			s_log.DebugFormat("Getting user query with name '{0}'", name);

            string query = SboCommands.GetQueryGetUserQueryByName(name);

            // The using block disposes the recordset on every branch, including the return from
            // GetBO and the throw for several matches.
            using (ISboRecordset recordset = Utilities.SboRecordsetHelper.RunQuery(s_log, query, Connection, null))
            {
                int recordCount = recordset.RecordCount;

                switch (recordCount)
                {
                    case 0:
                        s_log.DebugFormat("No user query found with name '{0}'", name);
                        return null;
                    case 1:
                        s_log.DebugFormat("User query found with name '{0}'", name);
                        return GetBO((int)recordset["IntrnalKey"], (int)recordset["QCategory"]);
                    default:
                        s_log.DebugFormat("'{0}' user queries found with name '{1}'", recordCount, name);
                        // Two queries sharing the name give a recordCount of 2, which raises
                        // MoreThanOneBusinessObjectFound instead of picking one.
                        throw new FensanixException(FensanixErrors.MoreThanOneBusinessObjectFound(s_log, typeof(T).ToString(), recordCount));
                }
            }
		}

		#endregion

		#endregion
	}
}
